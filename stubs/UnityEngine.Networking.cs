// A plain stand-in for Unity's UnityWebRequest, for the files that it reads: the url is a file
// path, read in the background. There is no HTTP here.
using System;
using System.IO;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";

        private readonly string url;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
        }

        public DownloadHandler downloadHandler { get; set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError => false;

        public AsyncOperation SendWebRequest()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.task = Task.Run(() =>
            {
                try
                {
                    downloadHandler.data = File.ReadAllBytes(url);
                }
                catch (Exception)
                {
                    isNetworkError = true;
                }
            });
            return operation;
        }

        /// <summary>
        /// Nothing native is held here: the read bytes are simply let go.
        /// </summary>
        public void Dispose()
        {
            if (null != downloadHandler)
                downloadHandler.data = null;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture(bool readable)
        {
        }

        /// <summary>
        /// The texture decoded from the downloaded bytes; null when they are not an image.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                try
                {
                    ImageResult image = ImageResult.FromMemory(data);
                    return new Texture2D(image.Width, image.Height);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
