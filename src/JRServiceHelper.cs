using System.IO;
using System.Text;
using UnityEngine.Networking;

public partial class JRService {
    /// <summary>
    /// Builds a PUT whose string body is sent as UTF-8 text, with a buffer handler so the callbacks
    /// can read the reply's data and text.
    /// </summary>
    UnityWebRequest CreateUnityWebRequestPut(string url, string bodyData) {
        UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPUT);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? ""));
        www.uploadHandler.contentType = "text/plain; charset=utf-8";
        www.downloadHandler = new DownloadHandlerBuffer();
        return www;
    }

    /// <summary>
    /// Streams the reply into savePath as it arrives, instead of keeping it in memory. GetFile makes
    /// sure the file does not exist yet; the file is created with the first bytes received.
    /// </summary>
    public class DownloadHandlerFileRestore : DownloadHandlerScript {
        private readonly string savePath;
        private FileStream fileStream;

        /// <summary>
        /// Bytes written to the file so far; 0 when the reply had no body.
        /// </summary>
        public long ContentLength { get; private set; }

        public DownloadHandlerFileRestore(string savePath) {
            this.savePath = savePath;
        }

        protected override bool ReceiveData(byte[] data, int dataLength) {
            if (fileStream == null) {
                fileStream = new FileStream(savePath, FileMode.CreateNew, FileAccess.Write);
            }
            fileStream.Write(data, 0, dataLength);
            ContentLength += dataLength;
            return true;
        }

        protected override void CompleteContent() {
            if (fileStream != null) {
                fileStream.Dispose();
                fileStream = null;
            }
        }
    }
}
