// Stand-in for the Unity Ads plug-in (an ad service, not rebuilt): it shows no ad. It keeps the game ID
// and metadata it is given, is ready once initialized with a game ID, counts shows and reports each as
// Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public class MetaData
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public string category { get; }

        public MetaData(string category) => this.category = category;

        public void Set(string key, object value) => values[key] = value;

        public object Get(string key) => values.TryGetValue(key, out object value) ? value : null;
    }

    public static class Advertisement
    {
        public static string gameId;
        public static readonly Dictionary<string, MetaData> metaData = new Dictionary<string, MetaData>();
        public static int shows;

        public static void SetMetaData(MetaData data) => metaData[data.category] = data;

        public static void Initialize(string id) => gameId = id;

        public static bool IsReady() => !string.IsNullOrEmpty(gameId);

        public static void Show(ShowOptions options)
        {
            shows++;
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
