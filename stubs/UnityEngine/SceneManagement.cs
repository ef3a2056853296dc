// Stand-in for Unity's scene manager (not rebuilt): a load takes effect at the end of the frame, with
// the scenes that the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.RequestLoad(sceneName);
            return new AsyncOperation();
        }
    }
}
