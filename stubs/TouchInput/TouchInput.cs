// Stand-in for FrameworkDesign's touch loader: this frame's fingers, read from UnityEngine.Input.
using System.Collections.Generic;
using UnityEngine;

namespace FrameworkDesign.Loader
{
    public static class TouchInput
    {
        public static int TouchCount => Input.touchCount;

        public static bool IsFingerDown => Input.touchCount > 0;

        public static List<PlayTouch> Touches
        {
            get
            {
                var touches = new List<PlayTouch>();
                for (int i = 0; i < Input.touchCount; i++)
                    touches.Add(PlayTouch.FromTouch(Input.GetTouch(i)));
                return touches;
            }
        }
    }
}
