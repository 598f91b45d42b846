// Stands in for the engine's scene loading: AsyncOperation and SceneManager.LoadSceneAsync. The
// other scenes are engine content; the load is logged and its progress follows the engine's steps.
namespace UnityEngine
{
    // Loaded (progress 0.9) a frame after it starts; done (progress 1) a frame after activation is
    // allowed.
    public class AsyncOperation : YieldInstruction
    {
        readonly long startFrame;
        long allowFrame;
        bool allow = true;
        readonly bool finished;

        internal AsyncOperation(bool finished = false)
        {
            this.finished = finished;
            startFrame = PlayerLoop.frameCount;
        }

        public bool allowSceneActivation
        {
            get { return allow; }
            set
            {
                if (value && !allow) allowFrame = PlayerLoop.frameCount;
                allow = value;
            }
        }

        public bool isDone => finished || allow && PlayerLoop.frameCount > startFrame && PlayerLoop.frameCount > allowFrame;

        public float progress => isDone ? 1f : PlayerLoop.frameCount > startFrame ? 0.9f : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Debug.Log("LoadSceneAsync " + sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
