// Stand-in for UnityEngine's WWW and AssetBundle (reads file:// paths, fetches http(s) URLs with System.Net.Http in the background).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task task;
        private readonly int frame = Time.frameCount;
        private float _progress;
        private byte[] _bytes;
        private string _error;

        public WWW(string url)
        {
            // A local file is read at once (done from the next frame on, as in Unity); a network
            // fetch goes on in the background.
            task = Fetch(url);
        }

        // There is no bundle cache here: every call downloads.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version argument is not read here, so every call downloads and returns a new
            // request.
            return new WWW(url);
        }

        public bool isDone
        {
            get { return task.IsCompleted && Time.frameCount > frame; }
        }

        public float progress
        {
            get { return isDone ? 1f : _progress; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? _bytes : null; }
        }

        public string text
        {
            get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
        }

        // No bundle format can be read here, so a fetched bundle holds no assets.
        public AssetBundle assetBundle
        {
            get { return isDone && _error == null ? new AssetBundle() : null; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        private async Task Fetch(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    _bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                if (uri.Scheme != "http" && uri.Scheme != "https")
                {
                    _error = "unsupported URL";
                    return;
                }
                using (HttpResponseMessage response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        return;
                    }
                    long length = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        byte[] buffer = new byte[81920];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            data.Write(buffer, 0, read);
                            if (length > 0)
                                _progress = (float)data.Length / length;
                        }
                    }
                    _bytes = data.ToArray();
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }
    }

    public class AssetBundle : Object
    {
        public Object Load(string name)
        {
            // This stub always returns null, where Unity returns the named asset from the bundle.
            return null;
        }

        /// <summary>
        /// This stub does nothing here, where Unity unloads the bundle and, when the argument is
        /// true, also the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
