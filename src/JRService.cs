/*
 * Wraps Unity's UnityWebRequest so callers can run DELETE, GET, HEAD, POST and PUT requests, file
 * downloads and texture downloads by passing a url and a small callback holder instead of writing
 * their own coroutines. Each public method checks the url and the holder, then hands a coroutine
 * to MEC's Timing scheduler and returns at once. The coroutine sends the request, passes
 * downloadProgress to the holder once per frame until the request is done, logs any error, and
 * calls the holder's callback with 1 or -1, the result and the error string. The nested holder
 * type picks the form of the result: raw bytes, decoded text, a Texture2D, a saved file path or
 * the request object itself. Each call creates and disposes its own request, so calls share no
 * request state and several can run at the same time.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using MEC;
using UnityEngine;
using UnityEngine.Networking;

public partial class JRService {
    /// <summary>
    /// Does no setup; every request method below works only from its arguments and starts its own
    /// independent coroutine.
    /// </summary>
    public JRService() {}
    //=============================DELETE=============================//
    public void Delete(string url, JRService_data action, int timeout = 0) {
        // Three-way entry check shared by every public method in this class. A non-empty url with
        // a non-null action starts the coroutine, and the result arrives on a later frame. An
        // empty url with a callback present calls back synchronously, before Delete returns, with
        // (-1, null, "Url is null or empty"). Every other case only logs; that includes a null
        // action paired with a valid url, which logs the same url message.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(this.Delete_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends a DELETE request and hands back the response body as bytes. timeout is in seconds and
    /// is copied straight to the request, so the default 0 means no time limit.
    /// </summary>
    IEnumerator<float> Delete_IEnumerator(string url, JRService_data action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Delete(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            // Progress is polled once per frame only while the request is unfinished, so the final
            // value is never reported after completion; callers should treat the callback, not a
            // progress of 1.0, as the end signal.
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.Log("Delete error: " + www.error);
            }

            // Status is 1 only when error is null, otherwise -1 with the error text.
            // UnityWebRequest.Delete attaches no download handler by default, so the byte result
            // is normally null here.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler != null ? www.downloadHandler.data : null, www.error);
            }
        }
    }

    /// <summary>
    /// Same entry check as the byte overload of Delete, but the result is decoded text.
    /// </summary>
    public void Delete(string url, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(this.Delete_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Same DELETE flow as the byte version; only the final callback differs, passing the handler's
    /// text instead of its bytes.
    /// </summary>
    IEnumerator<float> Delete_IEnumerator(string url, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Delete(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.Log("Delete error: " + www.error);
            }

            // The text falls back to null when the request has no download handler, which is the
            // default for DELETE.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler != null ? www.downloadHandler.text : null, www.error);
            }
        }
    }

    /// <summary>
    /// Same entry check; the caller receives the request object itself, so it can read status code
    /// and headers directly.
    /// </summary>
    public void Delete(string url, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(this.Delete_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }

    /// <summary>
    /// DELETE flow that passes the whole request to the callback rather than extracting a body.
    /// </summary>
    IEnumerator<float> Delete_IEnumerator(string url, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Delete(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.Log("Delete error: " + www.error);
            }
            
            // The using block disposes the request as soon as this callback returns, so the
            // callback must read everything it needs synchronously and must not keep the reference
            // for later frames.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    //=============================DELETE=============================//

    //=============================GET=============================//
    public void Get(string url, JRService_data action, int timeout = 0) {
        // Entry check for GET with a byte result; on a valid url the coroutine starts and Get
        // returns before any data arrives.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Get_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends a GET request and returns the body bytes. Failures go through Debug.LogError with the
    /// url appended, unlike DELETE, which uses Debug.Log.
    /// </summary>
    IEnumerator<float> Get_IEnumerator(string url, JRService_data action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // UnityWebRequest.Get attaches a buffering download handler, so data is read without a
            // null check. On an HTTP failure, the bytes may still hold whatever body the server
            // sent, alongside the -1 status.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }

    /// <summary>
    /// GET entry check for the text result.
    /// </summary>
    public void Get(string url, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Get_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// GET flow identical to the byte version up to the callback.
    /// </summary>
    IEnumerator<float> Get_IEnumerator(string url, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // The handler decodes the buffered body as text; on failure the text is passed through
            // anyway with -1, so callers should check the status before parsing it.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// GET entry check for callers that want the raw request object.
    /// </summary>
    public void Get(string url, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Get_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// GET flow that returns the request itself, for callers that need responseCode or headers as
    /// well as the body.
    /// </summary>
    IEnumerator<float> Get_IEnumerator(string url, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // The request is disposed right after this returns, so any header or body access has
            // to happen inside the callback.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    //=============================GET=============================//
    
    //=============================DOWNLOAD_FILE=============================//
    public void GetFile(string url, string savePath, JRService_text action, int timeout = 0) {
        // Starts a download only when the url is non-empty, the action is non-null and nothing
        // exists yet at savePath; an existing file is never overwritten and must be removed by the
        // caller first. Missing parent folders are created beforehand. For example, "a/b/c.bin"
        // with no "a" gives the directory "a/b", and CreateDirectory builds both levels. A bare
        // name like "c.bin" gives an empty directory, so nothing is created.
        if (!string.IsNullOrEmpty(url) && action != null) {
            if (!System.IO.File.Exists(savePath)) {
                string dir = System.IO.Path.GetDirectoryName(savePath);
                if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir)) {
                    System.IO.Directory.CreateDirectory(dir);
                }
                dir = null;
                Timing.RunCoroutine(GetFile_IEnumerator(url, savePath, action, timeout));
            } else {
                // The existing-file case reports -1 with a null result and a fixed message,
                // leaving the existing file untouched; with no callback set, it passes silently.
                if (action.callback != null) {
                    action.callback(-1, null, "下载失败，文件已存在");
                }
            }
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Streams a GET response straight to savePath through DownloadHandlerFileRestore, then reports
    /// the path rather than any body content.
    /// </summary>
    IEnumerator<float> GetFile_IEnumerator(string url, string savePath, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = timeout;
            // Replaces the buffering handler that UnityWebRequest.Get set up, so the body is
            // written by the file handler instead of being held in memory.
            www.downloadHandler = new DownloadHandlerFileRestore(savePath);
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                // The handler's ContentLength is included in the log to help tell an empty reply
                // from a partial one.
                Debug.LogError("Download error: " + www.error + ", url: " + url + ", save: " + savePath + ", size: " + ((DownloadHandlerFileRestore)www.downloadHandler).ContentLength);
                // Whatever body arrived is removed, so the same path can be downloaded again.
                System.IO.File.Delete(savePath);
                // On failure the callback still receives savePath, but the file at that path has
                // just been deleted.
                if (action.callback != null) {
                    action.callback(-1, savePath, www.error);
                }
            } else if (action.callback != null) {
                // A transfer with no error can still fail here: when the handler's ContentLength
                // is 0 or less, the callback gets (-1, savePath, null). Callers must check the
                // status, not the error string, to catch this case. The file is not deleted on
                // this branch.
                if (((DownloadHandlerFileRestore)www.downloadHandler).ContentLength <= 0) {
                    action.callback(-1, savePath, www.error);
                } else {
                    // error is null on this branch, so the status passed is always 1.
                    action.callback(www.error == null ? 1 : -1, savePath, www.error);
                }
            }
        }
        
        // Runs after the using block has disposed the request, so it happens after the callback on
        // both success and failure.
        UnityEngine.Resources.UnloadUnusedAssets();
    }
    //=============================DOWNLOAD_FILE=============================//
    
    //=============================GET_TEXTURE=============================//
    public void GetTexture(string url, JRService_texture action, int timeout = 0) {
        // Entry check for texture downloads; the texture arrives through the callback on a later
        // frame.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(GetTexture_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Downloads an image and hands back a Texture2D that stays readable from script.
    /// </summary>
    IEnumerator<float> GetTexture_IEnumerator(string url, JRService_texture action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url)) {
            www.timeout = timeout;
            // Installs a new DownloadHandlerTexture with readable set to true in place of the one
            // GetTexture created; the texture is then built by this handler.
            www.downloadHandler = new DownloadHandlerTexture(true);
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Texture error: " + www.error + "\nURL: " + url);
            }
            
            // The texture property is read only when error is null; on failure the callback gets a
            // null texture, so it never sees a half-built image.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.error == null? ((DownloadHandlerTexture)www.downloadHandler).texture : default(Texture2D), www.error);
            }
        }
    }

    /// <summary>
    /// The handler's constructor takes a readable flag, so it gets the opposite of nonReadable.
    /// </summary>
    public void GetTexture(string url, bool nonReadable, JRService_texture action, int timeout = 0) {
        // Same entry check as the other GetTexture overload; nonReadable is passed through to the
        // coroutine.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(GetTexture_IEnumerator(url, nonReadable, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Texture download whose readability is chosen by the caller; the rest of the flow matches the
    /// readable-only overload.
    /// </summary>
    IEnumerator<float> GetTexture_IEnumerator(string url, bool nonReadable, JRService_texture action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url)) {
            www.timeout = timeout;
            www.downloadHandler = new DownloadHandlerTexture(!nonReadable);
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Texture error: " + www.error + "\nURL: " + url);
            }
            
            // As in the other overload, a null texture and -1 are reported on any error.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.error == null? ((DownloadHandlerTexture)www.downloadHandler).texture : default(Texture2D), www.error);
            }
        }
    }
    //=============================GET_TEXTURE=============================//
    
    //=============================HEAD=============================//
    public void Head(string url, JRService_data action, int timeout = 0) {
        // Entry check for HEAD with a byte result.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Head_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends a HEAD request, which asks only for response headers. UnityWebRequest.Head attaches no
    /// download handler by default, hence the null guard below.
    /// </summary>
    IEnumerator<float> Head_IEnumerator(string url, JRService_data action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Head(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // With no download handler, the byte result is normally null even on success; only the
            // status and error carry information here.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler != null ? www.downloadHandler.data : null, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for HEAD with a text result.
    /// </summary>
    public void Head(string url, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Head_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// HEAD flow matching the byte version; the body text is normally absent for the same reason.
    /// </summary>
    IEnumerator<float> Head_IEnumerator(string url, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Head(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // The text falls back to null when no download handler is attached, so 1 with null
            // text is the usual success result.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler != null ? www.downloadHandler.text : null, www.error);
            }
        }
    }

    /// <summary>
    /// HEAD entry check for callers that want the request object, usually to read response headers.
    /// </summary>
    public void Head(string url, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Head_IEnumerator(url, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// HEAD flow that returns the request itself, which is the only overload here that exposes the
    /// headers a HEAD request exists to fetch.
    /// </summary>
    IEnumerator<float> Head_IEnumerator(string url, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Head(url)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Get error: " + www.error + "\nURL: " + url);
            }
            
            // Headers must be read, for example with GetResponseHeader, inside this callback,
            // because the request is disposed once it returns.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    //=============================HEAD=============================//
    
    //=============================POST=============================//
    public void Post(string url, Dictionary<string, string> formFields, JRService_data action, int timeout = 0) {
        // Entry check for a POST built from a field dictionary; the dictionary is passed on
        // unchecked.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formFields, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends the dictionary as a form POST and returns the response bytes.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, Dictionary<string, string> formFields, JRService_data action, int timeout = 0) {
        // UnityWebRequest.Post with a dictionary URL-encodes each key and value into an
        // application/x-www-form-urlencoded body.
        using (UnityWebRequest www = UnityWebRequest.Post(url, formFields)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // The body bytes come from the buffering handler that Post attaches; on failure they
            // may still hold the server's reply.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }
    /// <summary>
    /// Entry check for the dictionary POST with a text result.
    /// </summary>
    public void Post(string url, Dictionary<string, string> formFields, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formFields, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Same URL-encoded form POST as the byte version, decoding the reply as text.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, Dictionary<string, string> formFields, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, formFields)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Text is passed even when status is -1, so callers should check the first argument
            // before trusting it.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for the dictionary POST that returns the request itself.
    /// </summary>
    public void Post(string url, Dictionary<string, string> formFields, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formFields, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// URL-encoded form POST whose callback gets the live request for status code and headers.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, Dictionary<string, string> formFields, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, formFields)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // The request is disposed as soon as this callback returns.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for a multipart POST made from form sections.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, JRService_data action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends the sections as multipart/form-data and returns the reply bytes.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, JRService_data action, int timeout = 0) {
        // Unity generates the boundary for this overload; the boundary overloads further down let
        // the caller supply one.
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // On failure the bytes may still contain the server's response body, paired with -1.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for multipart POST with a text result.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Status is 1 only when no error string is set.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for multipart POST that returns the request.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Multipart POST whose callback gets the request object; it must be used before the callback
    /// returns.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for a POST whose body is given as one string.
    /// </summary>
    public void Post(string url, string postData, JRService_data action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, postData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends the string through UnityWebRequest.Post and returns the reply bytes.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, string postData, JRService_data action, int timeout = 0) {
        // How the string is encoded into the body and which Content-Type is set is decided by
        // UnityWebRequest.Post, not by this class.
        using (UnityWebRequest www = UnityWebRequest.Post(url, postData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Bytes come from the handler Post attaches, whether the request succeeded or failed.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for string-body POST with a text result.
    /// </summary>
    public void Post(string url, string postData, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, postData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// String-body POST decoding the reply as text; the flow matches the byte version.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, string postData, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, postData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Failed requests still pass the handler's text along with -1 and the error string.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for string-body POST that returns the request.
    /// </summary>
    public void Post(string url, string postData, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, postData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// String-body POST whose callback gets the request itself.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, string postData, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, postData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // The callback must finish with the request before returning, because the using block
            // disposes it next.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for a POST built from a WWWForm.
    /// </summary>
    public void Post(string url, WWWForm formData, JRService_data action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Sends the WWWForm and returns the reply bytes.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, WWWForm formData, JRService_data action, int timeout = 0) {
        // The body and its Content-Type header both come from the WWWForm, so the same form can
        // produce either URL-encoded or multipart data.
        using (UnityWebRequest www = UnityWebRequest.Post(url, formData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Reply bytes are read from the default buffering handler.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for WWWForm POST with a text result.
    /// </summary>
    public void Post(string url, WWWForm formData, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// WWWForm POST decoding the reply as text.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, WWWForm formData, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, formData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Text is delivered with -1 on failure, so callers should check the status first.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for WWWForm POST that returns the request.
    /// </summary>
    public void Post(string url, WWWForm formData, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, formData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// WWWForm POST whose callback receives the request object.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, WWWForm formData, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, formData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // The request is disposed right after this call, so nothing should be read from it
            // later.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for a multipart POST with a caller-chosen boundary; the boundary bytes are
    /// passed on unchecked.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_data action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, boundary, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Multipart POST that separates sections with the supplied boundary and returns the reply
    /// bytes.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_data action, int timeout = 0) {
        // Under multipart/form-data rules, the boundary must not occur inside any section's data,
        // or the server will split the body in the wrong places.
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections, boundary)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Bytes come from the buffering handler; a failed request still yields them with -1.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for the custom-boundary multipart POST with a text result.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, boundary, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Custom-boundary multipart POST decoding the reply as text.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections, boundary)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // Status 1 means no error string was set; any error gives -1.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for the custom-boundary multipart POST that returns the request.
    /// </summary>
    public void Post(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Post_IEnumerator(url, multipartFormSections, boundary, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Custom-boundary multipart POST whose callback gets the request itself.
    /// </summary>
    IEnumerator<float> Post_IEnumerator(string url, List<IMultipartFormSection> multipartFormSections, byte[] boundary, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, multipartFormSections, boundary)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Post error: " + www.error + "\nURL: " + url);
            }
            
            // The callback runs inside the using block, so the request is still valid only for the
            // length of this call.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    //=============================POST=============================//
    
    //=============================PUT=============================//
    public void Put(string url, byte[] bodyData, JRService_data action, int timeout = 0) {
        // Entry check for a PUT with a raw byte body; bodyData is passed on unchecked.
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Uploads the byte array with PUT and returns the reply bytes.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, byte[] bodyData, JRService_data action, int timeout = 0) {
        // UnityWebRequest.Put sends the array as the raw request body and attaches a download
        // handler for the reply.
        using (UnityWebRequest www = UnityWebRequest.Put(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // Reply bytes are passed even on failure, paired with -1 and the error text.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }
    /// <summary>
    /// Entry check for byte-body PUT with a text result.
    /// </summary>
    public void Put(string url, byte[] bodyData, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Byte-body PUT decoding the reply as text.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, byte[] bodyData, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Put(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // Status is derived only from whether error is null.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for byte-body PUT that returns the request.
    /// </summary>
    public void Put(string url, byte[] bodyData, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// Byte-body PUT whose callback receives the request object.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, byte[] bodyData, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = UnityWebRequest.Put(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            }
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // The request is disposed as soon as this callback returns.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    
    /// <summary>
    /// Entry check for a PUT whose body is a string.
    /// </summary>
    public void Put(string url, string bodyData, JRService_data action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// String-body PUT returning the reply bytes; the request is built by this class's
    /// CreateUnityWebRequestPut rather than by UnityWebRequest.Put directly.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, string bodyData, JRService_data action, int timeout = 0) {
        // The download handler used below comes from whatever CreateUnityWebRequestPut sets up, so
        // that helper must attach one for the data read to work.
        using (UnityWebRequest www = this.CreateUnityWebRequestPut(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // The bytes are read from the handler without a null check, so they rely on the
            // helper's setup.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.data, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for string-body PUT with a text result.
    /// </summary>
    public void Put(string url, string bodyData, JRService_text action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// String-body PUT through CreateUnityWebRequestPut, decoding the reply as text.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, string bodyData, JRService_text action, int timeout = 0) {
        using (UnityWebRequest www = this.CreateUnityWebRequestPut(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // Text is read from the handler the helper attached, and is passed with -1 on failure.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www.downloadHandler.text, www.error);
            }
        }
    }

    /// <summary>
    /// Entry check for string-body PUT that returns the request.
    /// </summary>
    public void Put(string url, string bodyData, JRService_UnityWebRequest action, int timeout = 0) {
        if (!string.IsNullOrEmpty(url) && action != null) {
            Timing.RunCoroutine(Put_IEnumerator(url, bodyData, action, timeout));
        } else if (action != null && action.callback != null) {
            action.callback(-1, null, "Url is null or empty");
        } else {
            Debug.Log("Url is null or empty");
        }
    }
    /// <summary>
    /// String-body PUT whose callback gets the request built by CreateUnityWebRequestPut.
    /// </summary>
    IEnumerator<float> Put_IEnumerator(string url, string bodyData, JRService_UnityWebRequest action, int timeout = 0) {
        using (UnityWebRequest www = this.CreateUnityWebRequestPut(url, bodyData)) {
            www.timeout = timeout;
            www.SendWebRequest();
            while (!www.isDone) {
                if (action.downloadProgress != null) {
                    action.downloadProgress(www.downloadProgress);
                }
                yield return Timing.WaitForOneFrame;
            } 
            if (www.error != null) {
                Debug.LogError("Put error: " + www.error + "\nURL: " + url);
            }
            
            // The callback must use the request before returning, since disposal follows
            // immediately.
            if (action.callback != null) {
                action.callback(www.error == null ? 1 : -1, www, www.error);
            }
        }
    }
    //=============================PUT=============================//
    
    IEnumerator<float> DownloadProgress(UnityWebRequest uwr, Action<float> action) {
        // After one yield, reports downloadProgress to action until the request is done, then
        // aborts the request and unloads unused assets.
        yield return 0f;
        while (!uwr.isDone) {
            if (action != null) {
                action(uwr.downloadProgress);
            }
        }
        uwr.Abort();
        Resources.UnloadUnusedAssets();
        yield break;
    }

    /// <summary>
    /// Callback holder whose result argument has the holder's own type; like the other holders, it
    /// pairs a completion callback (status, result, error) with an optional progress callback.
    /// </summary>
    public class JRService_WWW {
        public Action<long, JRService_WWW, string> callback;
    	public Action<float> downloadProgress;
    }
    
    /// <summary>
    /// Holder for byte results: callback gets 1 or -1, the body bytes or null, and the error string
    /// or null. Both fields may be left null; every method here checks before calling them.
    /// </summary>
    public class JRService_data {
        public Action<long, byte[], string> callback;
    	public Action<float> downloadProgress;
    }

    /// <summary>
    /// Holder for text results, used by the text overloads and by GetFile, where the string is the
    /// save path rather than a body.
    /// </summary>
    public class JRService_text {
        public Action<long, string, string> callback;
    	public Action<float> downloadProgress;
    }

    /// <summary>
    /// Holder with an AssetBundle result, following the same status, result and error pattern.
    /// </summary>
    public class JRService_assetBundle {
        public Action<long, AssetBundle, string> callback;
        public Action<float> downloadProgress;
    }
    
    /// <summary>
    /// Holder with an AudioClip result, following the same callback and progress pattern as the
    /// others.
    /// </summary>
    public class JRService_audioClicp {
        public Action<long, AudioClip, string> callback;
    	public Action<float> downloadProgress;
    }

    /// <summary>
    /// Holder for GetTexture: the texture is null whenever the status is -1.
    /// </summary>
    public class JRService_texture {
        public Action<long, Texture2D, string> callback;
    	public Action<float> downloadProgress;
    }

    /// <summary>
    /// Holder that receives the request itself; the reference is valid only while the callback
    /// runs, because the request is disposed right after.
    /// </summary>
    public class JRService_UnityWebRequest {
        public Action<long, UnityWebRequest, string> callback;
    	public Action<float> downloadProgress;
    }
}
