// Stand-in for UnityEngine.EventSystems: nothing is selected and the pointer is over no UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
