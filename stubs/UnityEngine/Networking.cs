// Stand-in for Unity's web requests, as far as loading an audio clip from a file:// address goes. Ogg
// Vorbis is decoded with NVorbis; a file that is missing or not Vorbis ends in an error.
using System;
using System.IO;
using NVorbis;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        internal AudioClip m_clip;

        public string url { get; internal set; }

        public Result result { get; private set; }

        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                string path = new Uri(url).LocalPath;
                using (var reader = new VorbisReader(path))
                    m_clip = AudioClip.Create(Path.GetFileNameWithoutExtension(path), (int)reader.TotalSamples,
                        reader.Channels, reader.SampleRate, false);
                result = Result.Success;
            }
            catch (Exception e)
            {
                result = e is IOException ? Result.ConnectionError : Result.DataProcessingError;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>Nothing native is held here; the clip stays usable, as in Unity.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>The request above completes before SendWebRequest returns.</summary>
    public class UnityWebRequestAsyncOperation
    {
        public bool isDone => true;
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new UnityWebRequest { url = uri };
    }

    public class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www) => www.m_clip;
    }
}
