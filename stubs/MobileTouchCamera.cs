// Stand-in for the camera asset BitBenderGames.MobileTouchCamera: holds the drag mode the scripts set;
// it pans and zooms nothing.
using UnityEngine;

namespace BitBenderGames
{
    public class MobileTouchCamera : MonoBehaviour
    {
        public static MobileTouchCamera Instance;

        public bool isDragging;

        void Awake()
        {
            Instance = this;
        }

        public void setDragMode(bool isDragging)
        {
            this.isDragging = isDragging;
        }
    }
}
