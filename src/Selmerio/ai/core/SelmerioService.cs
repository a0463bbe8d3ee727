/*
 * Wraps Unity's UnityWebRequest in fire-and-forget calls for GET, HEAD, POST, PUT and DELETE, plus
 * asset bundle, audio clip, texture and file downloads, and reports each outcome through a
 * callback. Each public method checks the url and the callback holder, starts a paired MEC
 * coroutine with Timing.RunCoroutine and returns at once, so results arrive later on the main
 * loop. Each coroutine builds the request in a using block, sets the timeout and, except for the
 * audio one, may start DownloadProgress on the same request. It then waits for SendWebRequest and
 * calls the holder's callback with the response code, a payload chosen by the holder type, and the
 * error string. The nested holder classes pick the overload and the payload type, and the service
 * keeps no state between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using DG.Tweening;
using MEC;
using System.IO;
namespace Selmerio.ai.core
{
	/// <summary>
	/// The class has no fields, so one instance can run any number of requests at the same time.
	/// Each call owns its own UnityWebRequest and coroutine, and no call affects another.
	/// </summary>
	public class SelmerioService
	{
		/// <summary>
		/// Holder for raw-body results. The callback receives (response code, body bytes, error
		/// text). downloadProgress, when set, receives the values that DownloadProgress polls while
		/// the request runs. Passing this holder instead of another one picks the byte overload of
		/// the same verb.
		/// </summary>
		public class SelmerioService_data{
			/// <summary>
			/// The code is -1 only when the call is rejected before any request exists. Otherwise
			/// it is the request's responseCode.
			/// </summary>
			public Action<long,byte[ ],string> callback;
			public Action<float> downloadProgress;
		}

		/// <summary>
		/// Holder for decoded-text results. Most text overloads pass null as the text when the
		/// request fails, so the error string is the only detail the caller gets.
		/// </summary>
		public class SelmerioService_text{
			public Action<long,string,string> callback;
			public Action<float> downloadProgress;
		}

		/// <summary>
		/// Holder for image downloads. On success the callback receives a Texture2D built from the
		/// response body, and on failure it receives null.
		/// </summary>
		public class SelmerioService_texture{
			public Action<long,Texture2D,string> callback;
			public Action<float> downloadProgress;
		}

		/// <summary>
		/// Holder for asset bundle downloads. On success the callback receives the bundle loaded by
		/// the asset bundle download handler, and on failure it receives null.
		/// </summary>
		public class SelmerioService_assetBundle{
			public Action<long,AssetBundle,string> callback;
			public Action<float> downloadProgress;
		}

		/// <summary>
		/// Holder for audio downloads. GetAudioClip never starts a progress poller, so
		/// downloadProgress on this holder is not called.
		/// </summary>
		public class SelmerioService_audioClip{
			public Action<long,AudioClip,string> callback;
			public Action<float> downloadProgress;
		}

		/// <summary>
		/// Holder that passes the request object itself to the callback. The using block in each
		/// coroutine disposes the request right after the callback returns. Headers, data and
		/// status must therefore be read inside the callback, and the reference must not be stored.
		/// </summary>
		public class SelmerioService_UnityWebRequest{
			public Action<long,UnityWebRequest,string> callback;
            public Action<float> downloadProgress;
		}
		/// <summary>
		/// Holder whose callback payload is typed as this same holder class rather than as a
		/// response value.
		/// </summary>
		public class SelmerioService_WWW{
			public Action<long,SelmerioService_WWW,string> callback;
            public Action<float> downloadProgress;
		}

		// 获取byte流
		public void Get(string url,SelmerioService_data action,int timeout=0 ){
			// Requires a non-empty url and a non-null holder. When a check fails and the holder
			// has a callback, the rejection is reported synchronously as (-1, null, message)
			// before Get returns. A real request always reports later, from the coroutine.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				// The CoroutineHandle returned by RunCoroutine is not kept, so the caller cannot
				// cancel or await the request through this service.
				Timing.RunCoroutine(Get_IEnumerator(url,action,timeout));
			}else{
				// This branch is reached both for an empty url and for a null holder. When there
				// is no callback to receive the rejection, a log line is the only trace.
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Byte variant of GET. Both branches pass downloadHandler.data, so after an HTTP error the
		/// callback still receives the error response body. In that case the caller tells success
		/// from failure by the error string or the code, for example a 404 arrives as (404, body
		/// bytes, error text).
		/// </summary>
		IEnumerator < float > Get_IEnumerator(string url,SelmerioService_data action,int timeout=0 ) {
			// The using block disposes the request once the callback has returned, and also when
			// the callback throws, because the iterator's finally runs as the exception leaves it.
			using (UnityWebRequest uwr = UnityWebRequest.Get(url)) {
				// timeout is in seconds. The default of 0 means the request never times out, so a
				// stalled server leaves this coroutine waiting indefinitely.
				uwr.timeout =timeout;
				// The poller runs as its own coroutine and only reads the request on each pass. It
				// can therefore be started before the send, and it stops by itself once isDone
				// becomes true.
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				// WaitUntilDone suspends this coroutine until the AsyncOperation from
				// SendWebRequest completes. Only after that are responseCode, error and the
				// handler contents final.
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				// isHttpError is true for response codes of 400 and above. isNetworkError is true
				// for system-level failures such as DNS or connection errors. Either one routes to
				// the failure branch.
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		///获取文本信息
		///
		public void Get(string url,SelmerioService_text action,int timeout=0 ){
			// Same input rule as the other public methods: an empty url or a null holder produces
			// no request.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Get_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text variant of GET. It passes null on failure and downloadHandler.text on success, so
		/// unlike the byte variant an HTTP error body never reaches the caller.
		/// </summary>
		IEnumerator < float > Get_IEnumerator(string url,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Get(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						// downloadHandler.text is decoded by the default buffer handler that
						// UnityWebRequest.Get attaches.
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///获取UnityWebRequest
		///
		public void Get(string url,SelmerioService_UnityWebRequest action,int timeout=0 ){
			// The request-object variant of GET uses the same input checks and returns immediately
			// after starting the coroutine.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Get_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Both branches pass the request itself. The callback decides what to read, including
		/// response headers that the byte and text variants do not expose.
		/// </summary>
		IEnumerator < float > Get_IEnumerator(string url,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Get(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				// Both branches call back identically; the only difference is the log line written
				// on failure.
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// 获取AssetBunldle
		public void GetAssetBundle( string url,SelmerioService_assetBundle action,int timeout=0 ){
			// Asset bundle download without a checksum or cache key.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetAssetBundle_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// UnityWebRequest.GetAssetBundle attaches an asset bundle download handler, so the body is
		/// not offered as bytes or text. On success the bundle is loaded with GetContent, and on
		/// failure the payload is null.
		/// </summary>
		IEnumerator < float > GetAssetBundle_IEnumerator( string url,SelmerioService_assetBundle action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url)) {
				uwr.timeout =timeout;
				// downloadProgress reports the transfer of the bundle data, not the later loading
				// done by GetContent.
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						// GetContent is read while the request is still alive inside the using
						// block. The returned AssetBundle is not unloaded anywhere in this class.
						action.callback(uwr.responseCode,DownloadHandlerAssetBundle.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		/// <summary>
		/// The crc overload lets Unity compare the downloaded bundle against a checksum. A crc of 0
		/// skips the comparison.
		/// </summary>
		public void GetAssetBundle( string url,uint crc,SelmerioService_assetBundle action,int timeout=0 ){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetAssetBundle_IEnumerator(url,crc,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// Same flow as the plain bundle coroutine, except that a checksum mismatch makes the
		/// request fail and routes to the null-payload branch.
		/// </summary>
		IEnumerator < float > GetAssetBundle_IEnumerator( string url, uint crc,SelmerioService_assetBundle action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url, crc ) ) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,DownloadHandlerAssetBundle.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		/// <summary>
		/// Supplying a Hash128 enables Unity's bundle cache. A cached copy that matches the url and
		/// hash can be loaded without downloading again, and crc is checked as in the overload
		/// above.
		/// </summary>
		public void GetAssetBundle( string url,Hash128 hash,uint crc,SelmerioService_assetBundle action,int timeout=0){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetAssetBundle_IEnumerator(url,hash,crc,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// With a cache hit, SendWebRequest may complete without network traffic, yet the same
		/// success branch and callback run.
		/// </summary>
		IEnumerator < float > GetAssetBundle_IEnumerator( string url,Hash128 hash, uint crc,SelmerioService_assetBundle action,int timeout=0) {
			using (UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url,hash, crc ) ) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,DownloadHandlerAssetBundle.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		/// <summary>
		/// The version overload also uses Unity's bundle cache. A cached copy stored under the same
		/// version number can be loaded instead of downloaded.
		/// </summary>
		public void GetAssetBundle( string url,uint version, uint crc,SelmerioService_assetBundle action,int timeout=0 ){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetAssetBundle_IEnumerator(url,version,crc,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// Same result handling as the other bundle coroutines; only the cache key passed to
		/// GetAssetBundle differs.
		/// </summary>
		IEnumerator < float > GetAssetBundle_IEnumerator( string url,uint version, uint crc,SelmerioService_assetBundle action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url, version,crc ) ) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,DownloadHandlerAssetBundle.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		// 获取音频
		public void GetAudioClip( string url, AudioType audioType,SelmerioService_audioClip action ,int timeout=0 ){
			// audioType is passed through unchanged and tells Unity which decoder to use for the
			// clip.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetAudioClip_IEnumerator(url,audioType,action,timeout));
			} else {
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Audio clip download through UnityWebRequestMultimedia, which attaches an audio clip
		/// download handler.
		/// </summary>
		IEnumerator < float > GetAudioClip_IEnumerator( string url, AudioType audioType ,SelmerioService_audioClip action,int timeout=0) {
			using (UnityWebRequest uwr = UnityWebRequestMultimedia.GetAudioClip(url, audioType)) {
				uwr.timeout =timeout;
				// Unlike the other coroutines, this one starts no progress poller and logs nothing
				// on failure. The callback receives (code, null, error) on failure.
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				} else {
					// GetContent runs before the callback check, so the clip is decoded even when
					// no callback will receive it.
					AudioClip audio = DownloadHandlerAudioClip.GetContent(uwr);
					if (action != null && action.callback!=null) {
						action.callback(uwr.responseCode,audio,uwr.error);
					}
				}
			}
		}
		// Get file
		public void GetFile (string url,string savePath ,SelmerioService_text action ,int timeout=0 ) {
			// GetFile refuses to overwrite. If a file already exists at savePath, the holder's
			// callback gets (-1, null, message) synchronously and no request is made. Only a path
			// that does not yet exist proceeds.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				if (!File.Exists(savePath)) {
					// For a bare file name GetDirectoryName returns an empty string. In that case
					// no folder is created and the file is written relative to the current
					// directory.
					string directoryPath=Path.GetDirectoryName(savePath);
					if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath)) {
						// CreateDirectory also creates missing parents. For example, savePath
						// "cache/a/b/x.bin" creates cache, cache/a and cache/a/b when none of them
						// exist.
						Directory.CreateDirectory(directoryPath);
					}
					// The folder exists before the coroutine starts, so DownloadHandlerFile can
					// open savePath when the transfer begins.
					Timing.RunCoroutine(GetFile_IEnumerator(url,savePath,action,timeout));
				}else{
					// action is known to be non-null here because the outer check has passed. Only
					// the callback still needs checking.
					if (action.callback!=null) {
						action.callback(-1,null,"下载失败，文件已存在");
					}
				}

			} else {
				if (action != null && action.callback!=null) {
					action.callback(-1,null,"Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// File download that reports through the text holder.
		/// </summary>
		IEnumerator < float > GetFile_IEnumerator ( string url,string savePath,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Get(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				// Replacing the default handler with DownloadHandlerFile streams the body to
				// savePath instead of memory. This coroutine therefore never reads
				// downloadHandler.data or text.
				uwr.downloadHandler= new DownloadHandlerFile(savePath);
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				// The file handler writes whatever body arrives, so after an HTTP error the error
				// body is removed from savePath, and a later call with the same path can retry.
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
					File.Delete(savePath);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						// On success the text payload is the path of the saved file, not its
						// contents. The caller reads the file from that path.
						action.callback(uwr.responseCode,savePath,uwr.error);
					}
                }
			}
		}
		// 获取Texture
		public void GetTexture( string url,SelmerioService_texture action,int timeout=0  ){
			// Texture download that keeps the pixel data readable.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetTexture_IEnumerator(url,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// Passes nonReadable as false, so the texture keeps a CPU-side copy of its pixels and
		/// scripts can read them, for example with GetPixels.
		/// </summary>
		IEnumerator < float > GetTexture_IEnumerator( string url,SelmerioService_texture action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url,false)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						// GetContent decodes the image into a new Texture2D. The texture is not
						// destroyed here, so its lifetime is up to whoever receives it.
						action.callback(uwr.responseCode,DownloadHandlerTexture.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		/// <summary>
		/// Lets the caller choose nonReadable. True drops the CPU-side pixel copy to save memory,
		/// after which the pixels cannot be read back by script.
		/// </summary>
		public void GetTexture( string url,bool nonReadable,SelmerioService_texture action,int timeout=0 ){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(GetTexture_IEnumerator(url,nonReadable,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// Same flow as the texture coroutine above, with nonReadable passed through to
		/// UnityWebRequestTexture.GetTexture.
		/// </summary>
		IEnumerator < float > GetTexture_IEnumerator( string url,bool nonReadable,SelmerioService_texture action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url, nonReadable )) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,DownloadHandlerTexture.GetContent(uwr),uwr.error);
					}
                }
			}
		}
		/// <summary>
		/// HEAD request that reports raw bytes.
		/// </summary>
		public void Head(string url,SelmerioService_data action,int timeout=0 ){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Head_IEnumerator(url,action,timeout));
			}else{
				if (action!=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// A HEAD response has headers but no body, so the byte payload is empty or null. The
		/// ternary covers a request built without a download handler, and both branches pass the
		/// same expression.
		/// </summary>
		IEnumerator < float > Head_IEnumerator(string url,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Head(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.data : null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.data : null,uwr.error);
					}
                }
			}
		}
		///
		///获取文本信息
		///
		public void Head(string url,SelmerioService_text action,int timeout=0 ){
			// HEAD request that reports text.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Head_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text HEAD passes null on failure. On success it passes text only when a download handler
		/// exists, and otherwise null.
		/// </summary>
		IEnumerator < float > Head_IEnumerator(string url,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Head(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.text : null,uwr.error);
					}
                }
			}
		}
		///
		///获取UnityWebRequest
		///
		public void Head(string url,SelmerioService_UnityWebRequest action,int timeout=0 ){
			// HEAD request that passes the request object itself.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Head_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Of the three HEAD variants, only this one lets the callback see the response headers,
		/// which are the main result of a HEAD request. They must be read before the callback
		/// returns.
		/// </summary>
		IEnumerator < float > Head_IEnumerator(string url,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Head(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// post 数据
		public void Post(string url,Dictionary<string,string> formFields,SelmerioService_data action,int timeout=0 ){
			// POST with a string dictionary, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formFields,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// UnityWebRequest.Post with a dictionary sends the fields as a url-encoded HTML form. Like
		/// byte GET, both branches pass downloadHandler.data, so an error response body still
		/// reaches the callback.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, Dictionary<string, string> formFields,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formFields)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		/// post text 数据
		///
		public void Post(string url,Dictionary<string,string> formFields,SelmerioService_text action,int timeout=0 ){
			// POST with a string dictionary, text result.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formFields,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result from the dictionary form. It passes null on failure and the decoded body on
		/// success.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, Dictionary<string, string> formFields,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formFields)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action != null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///post UnityWebRequest 数据
		///
		public void Post(string url,Dictionary<string,string> formFields,SelmerioService_UnityWebRequest action,int timeout=0 ){
			// POST with a string dictionary, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formFields,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		
		/// <summary>
		/// The request is passed to the callback in both branches, with the form fields encoded
		/// exactly as in the two overloads above.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, Dictionary<string, string> formFields,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formFields)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// POST form 表单发送图片
		public void Post( string url, List<IMultipartFormSection> multipartFormSections,SelmerioService_data action,int timeout=0 ) {
			// Multipart POST whose sections can carry file data such as images, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Each IMultipartFormSection becomes one part of a multipart/form-data body with a
		/// boundary that Unity generates. Unlike the dictionary form, this byte variant passes null
		/// on failure instead of the error body.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,List<IMultipartFormSection> multipartFormSections,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url, multipartFormSections)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		///msg text text 数据
		///
		public void Post( string url, List<IMultipartFormSection> multipartFormSections,SelmerioService_text action,int timeout=0 ) {
			// Multipart POST, text result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Same multipart body as above. The callback receives the decoded text on success and null
		/// on failure.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,List<IMultipartFormSection> multipartFormSections,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url, multipartFormSections)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///post UnityWebRequest data
		///
		public void Post( string url, List<IMultipartFormSection> multipartFormSections,SelmerioService_UnityWebRequest action ,int timeout=0) {
			// Multipart POST, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// The request is passed to the callback in both branches. The callback can read the
		/// response code, headers and body itself.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,List<IMultipartFormSection> multipartFormSections,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url, multipartFormSections)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				} else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// POST 原始字符串数据
		public void Post( string url,string postData,SelmerioService_data action ,int timeout=0) {
			// POST of a caller-supplied string as the raw body, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,postData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// postData is UTF-8 encoded before the request exists. A null postData makes GetBytes
		/// throw ArgumentNullException here, and the coroutine ends without calling back.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,string postData,SelmerioService_data action,int timeout=0 ) {
			byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(postData);
			// The plain constructor attaches no handlers, so a raw upload handler and a buffer
			// download handler are set below. Without the buffer handler, downloadHandler would be
			// null and the success branch would throw when it reads data.
			using (UnityWebRequest uwr = new UnityWebRequest(url, "POST")) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				// UploadHandlerRaw sends the encoded bytes unchanged as the request body.
				uwr.uploadHandler = (UploadHandler)new UploadHandlerRaw(bodyRaw);
				uwr.downloadHandler = (DownloadHandler)new DownloadHandlerBuffer();
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		/// msg text text 数据
		///
		public void Post( string url,string postData,SelmerioService_text action ,int timeout=0) {
			// Raw-string POST, text result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,postData,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// The handlers are attached before the poller starts, which differs only in order from the
		/// byte variant. The poller reads the request only after this coroutine yields, so the
		/// order does not change what it reports.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,string postData,SelmerioService_text action,int timeout=0) {
			byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(postData);
			using (UnityWebRequest uwr = new UnityWebRequest(url, "POST")) {
				uwr.timeout =timeout;
				uwr.uploadHandler = (UploadHandler)new UploadHandlerRaw(bodyRaw);
				uwr.downloadHandler = (DownloadHandler)new DownloadHandlerBuffer();
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						// The buffer handler attached above is what makes downloadHandler.text
						// available here.
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		/// msg UnityWebRequest data
		///
		public void Post( string url,string postData,SelmerioService_UnityWebRequest action ,int timeout=0) {
			// Raw-string POST, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,postData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// Same body encoding and handlers as the byte variant. The callback receives the request
		/// and can read the buffered body through downloadHandler.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,string postData,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(postData);
			using (UnityWebRequest uwr = new UnityWebRequest(url, "POST")) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				uwr.uploadHandler = (UploadHandler)new UploadHandlerRaw(bodyRaw);
				uwr.downloadHandler = (DownloadHandler)new DownloadHandlerBuffer();
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// post 数据
		public void Post(string url,WWWForm formData,SelmerioService_data action,int timeout=0 ){
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// The WWWForm supplies both the body and its content type. Like byte GET, both branches
		/// pass downloadHandler.data, so an error response body reaches the callback.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, WWWForm formData,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		/// post text 数据
		///
		public void Post(string url,WWWForm formData,SelmerioService_text action,int timeout=0 ){
			// POST of a WWWForm, text result.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formData,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result from the WWWForm body, null on failure.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, WWWForm formData,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action != null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///post UnityWebRequest 数据
		///
		public void Post(string url,WWWForm formData,SelmerioService_UnityWebRequest action,int timeout=0 ){
			// POST of a WWWForm, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,formData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		
		/// <summary>
		/// The request is passed to the callback in both branches.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, WWWForm formData,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,formData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// post roomd 的boundary
		public void Post(string url,List<IMultipartFormSection> multipartFormSections,byte[] boundary,SelmerioService_data action,int timeout=0 ){
			// Multipart POST with a caller-chosen boundary, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,boundary,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// boundary is the exact byte sequence used to separate the parts, for servers that expect
		/// a particular value. Otherwise this behaves like the generated-boundary multipart byte
		/// overload, including null on failure.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url,List<IMultipartFormSection> multipartFormSections,byte[] boundary,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url, multipartFormSections,boundary)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		///post text 数据
		///
		public void Post(string url,List<IMultipartFormSection> multipartFormSections,byte[] boundary,SelmerioService_text action,int timeout=0 ){
			// Multipart POST with a caller-chosen boundary, text result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,boundary,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result: the decoded body on success and null on failure.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections,byte[] boundary,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url, multipartFormSections, boundary )) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///post UnityWebRequest 数据
		///
		public void Post(string url,List<IMultipartFormSection> multipartFormSections,byte[] boundary,SelmerioService_UnityWebRequest action,int timeout=0 ){
			// Multipart POST with a caller-chosen boundary, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Post_IEnumerator(url,multipartFormSections,boundary,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		
		/// <summary>
		/// The request is passed to the callback in both branches.
		/// </summary>
		IEnumerator < float > Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections,byte[] boundary, SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Post(url,multipartFormSections,boundary)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// put接口使用byte流上传
		public void Put(string url,byte[] bodyData,SelmerioService_data action,int timeout=0 ){
			// PUT of a byte array, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// UnityWebRequest.Put uploads bodyData with the PUT method and attaches a buffer download
		/// handler, so downloadHandler.data is readable on success. On failure the payload is null.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, byte[] bodyData,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					// DownloadProgress reports only the response download, so for a large PUT body
					// the reported value stays low while the upload is still under way.
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		///获取文本信息
		///
		public void Put(string url,byte[] bodyData,SelmerioService_text action,int timeout=0 ){
			// PUT of a byte array, text result.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result: the decoded response body on success and null on failure.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, byte[] bodyData,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///获取UnityWebRequest
		///
		public void Put(string url,byte[] bodyData,SelmerioService_UnityWebRequest action ,int timeout=0){
			// PUT of a byte array, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// The request is passed to the callback in both branches.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, byte[] bodyData,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// put接口使用string发送
		public void Put(string url,string bodyData,SelmerioService_data action ,int timeout=0){
			// PUT of a string, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}

		/// <summary>
		/// UnityWebRequest.Put encodes a string body as UTF-8 before upload. The response handling
		/// matches the byte-array PUT.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, string bodyData,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.data,uwr.error);
					}
                }
			}
		}
		///
		///获取文本信息
		///
		public void Put(string url,string bodyData,SelmerioService_text action ,int timeout=0){
			// PUT of a string, text result.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result: the decoded response body on success and null on failure.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, string bodyData,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler.text,uwr.error);
					}
                }
			}
		}
		///
		///获取UnityWebRequest
		///
		public void Put(string url,string bodyData,SelmerioService_UnityWebRequest action ,int timeout=0){
			// PUT of a string, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Put_IEnumerator(url,bodyData,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// The request is passed to the callback in both branches.
		/// </summary>
		IEnumerator < float > Put_IEnumerator(string url, string bodyData,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Put(url, bodyData)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}
		// 删除
		public void Delete(string url,SelmerioService_data action,int timeout=0 ) {
			// DELETE request, byte result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Delete_IEnumerator(url,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// The ternaries cover a DELETE request that has no download handler attached, in which
		/// case the payload is null even on success. Both branches pass the same expression.
		/// </summary>
		IEnumerator < float > Delete_IEnumerator(string url,SelmerioService_data action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Delete(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.data : null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.data : null,uwr.error);
					}
                }
			}
		}
		///
		///获取文本信息
		///
		public void Delete(string url,SelmerioService_text action ,int timeout=0){
			// DELETE request, text result.
			if (!string.IsNullOrEmpty(url)  && action!=null) {
				Timing.RunCoroutine(Delete_IEnumerator(url,action,timeout));
			}else{
				if (action !=null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				}else{
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// Text result: null on failure, and on success null unless a download handler is attached.
		/// </summary>
		IEnumerator < float > Delete_IEnumerator(string url,SelmerioService_text action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Delete(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,null,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr.downloadHandler != null ? uwr.downloadHandler.text : null,uwr.error);
					}
                }
			}
		}
		///
		///获取UnityWebRequest
		///
		public void Delete(string url,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			// DELETE request, request-object result.
			if (!string.IsNullOrEmpty(url) && action!=null) {
				Timing.RunCoroutine(Delete_IEnumerator(url,action,timeout));
			}else{
				if (action != null && action.callback!=null) {
					action.callback(-1,null, "Url is null or empty");
				} else {
					Debug.Log("Url is null or empty");
				}
			}
		}
		/// <summary>
		/// The request is passed to the callback in both branches, so its status and headers are
		/// readable even without a body.
		/// </summary>
		IEnumerator < float > Delete_IEnumerator(string url,SelmerioService_UnityWebRequest action,int timeout=0 ) {
			using (UnityWebRequest uwr = UnityWebRequest.Delete(url)) {
				uwr.timeout =timeout;
				if (action.downloadProgress!=null) {
					Timing.RunCoroutine(DownloadProgress(uwr,action.downloadProgress));
				}
				yield return Timing.WaitUntilDone(uwr.SendWebRequest());
				if(uwr.isHttpError || uwr.isNetworkError) {
					Debug.Log(uwr.error);
				    if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
				}else {
					if (action!=null && action.callback!=null) {
						action.callback(uwr.responseCode,uwr,uwr.error);
					}
                }
			}
		}

		/// <summary>
		/// Polls a running request once per update and forwards uwr.downloadProgress to the
		/// holder's callback until isDone becomes true. The check comes before each report, so the
		/// last value sent is the one seen on the pass before completion, and a listener may never
		/// receive exactly 1. Completion is signalled by the result callback, not by this one.
		/// </summary>
		IEnumerator<float> DownloadProgress(UnityWebRequest uwr,Action<float> action)
        {
            // This local is never changed. It is only the value yielded to MEC on each pass.
            float progress = 0;
            while (!uwr.isDone)
            {
                // The progress delegate is checked on each pass, even though every caller starts
                // this coroutine only when the delegate is non-null.
                if (action!=null)
                {
                    action(uwr.downloadProgress);
                }
                // Yielding returns control to MEC, which resumes this loop on a later update. Each
                // pass therefore reports at most once per update.
                yield return progress;
            }
            // Reached only after isDone is true, so Abort acts on an already finished request.
            // Resources.UnloadUnusedAssets then starts a sweep of unreferenced assets each time
            // any polled request completes.
            uwr.Abort();
			Resources.UnloadUnusedAssets();
        }
	}
}
