// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm over real HTTP, and JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class WWW : CustomYieldInstruction
    {
        private readonly Task request;

        public WWW(string url)
        {
            request = Task.Run(() => Send(url, null));
        }

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(() => Send(url, form));
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        private async Task Send(string url, WWWForm form)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true
        };

        /// <summary>
        /// Public properties with setters are filled as well as public fields, while Unity's
        /// JsonUtility fills only serializable fields.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
