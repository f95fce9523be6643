// Stands in for Unity's engine: an HTTP GET. The request is really made (10 s timeout), at once
// when a coroutine yields it or when its text or error is first read.
using System;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly string _url;
        bool _completed;
        string _text = "";
        string _error;

        public WWW(string url)
        {
            _url = url;
        }

        /// <summary>The body of the answer.</summary>
        public string text
        {
            get
            {
                _Complete();
                return _text;
            }
        }

        /// <summary>Null on success; else the failure's message, or the status for an answer other than 2xx.</summary>
        public string error
        {
            get
            {
                _Complete();
                return _error;
            }
        }

        internal void _Complete()
        {
            if (_completed)
            {
                return;
            }
            _completed = true;
            try
            {
                using (HttpResponseMessage response = _client.GetAsync(_url).GetAwaiter().GetResult())
                {
                    _text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        public void Dispose()
        {
            _completed = true;
        }
    }
}
