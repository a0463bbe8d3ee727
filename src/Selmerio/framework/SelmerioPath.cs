using System.IO;
using UnityEngine;

namespace Selmerio.framework {
    public class SelmerioPath {
        /**
         * 获取目前streamingAssets路径下的路径
         **/
        public static string streamingAssetsPath {
            get { return (Application.streamingAssetsPath.Contains("://") ? "" : "file://") + Application.streamingAssetsPath + "/"; }
        }
        public static string persistentDataPath {
            get { return "file://" + Application.persistentDataPath + "/"; }
        }
        public static string temporaryCachePath {
            get { return "file://" + Application.temporaryCachePath + "/"; }
        }
        /// <summary>
        /// 在读写文件路径下的缓存临时缓存路径
        /// </summary>
        public static string persistentDataPath_cache {
            get {
                if (!Directory.Exists(Application.persistentDataPath + "/selmerio_cache")) {
                    Directory.CreateDirectory(Application.persistentDataPath + "/selmerio_cache");
                }
                return Application.persistentDataPath + "/selmerio_cache/";
            }
        }

    }
}
