// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the game's Android
// activity behind "currentActivity": its ads and its "back". The rewarded video is reported watched
// to the named object, as UnitySendMessage does.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "showInterstialAD":
                    Debug.Log("Interstitial ad shown");
                    break;
                case "showRewardedVideo":
                    Debug.Log("Rewarded video watched");
                    GameObject.Find((string)args[0]).SendMessage("onRewardedVideoCompleted");
                    break;
                case "back":
                    Debug.Log("App closed");
                    Engine.quit = true;
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
