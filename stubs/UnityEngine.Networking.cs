// Stand-in for Unity's web requests (UnityEngine.Networking), over System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class AsyncOperation
    {
        static List<Task> running = new List<Task>();
        internal static bool pending() { running.RemoveAll(t => t.IsCompleted); return running.Count > 0; }
        // the frame loop lets a request finish before the next frame: the network takes no game time here
        internal static void finish_pending()
        {
            foreach (Task t in running.ToArray()) t.Wait(TimeSpan.FromSeconds(30));
            running.RemoveAll(t => t.IsCompleted);
        }
        internal static void track(Task t) { running.Add(t); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text = string.Empty;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
    }

    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        /// <summary>
        /// Requests fail after 20 seconds here, unlike UnityWebRequest, whose default timeout of 0
        /// means no time limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public string url;
        public Result result = Result.InProgress;
        public string error;
        public long responseCode;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { task = send() };
            AsyncOperation.track(op.task);
            return op;
        }
        async Task send()
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                responseCode = (long)response.StatusCode;
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase; }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }
    }
}
