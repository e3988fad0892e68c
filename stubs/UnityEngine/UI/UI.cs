// Stand-in for Unity's UI: Text, Image and Button. A button does what it is wired to when it is
// pressed while it is shown and interactable.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        public void Press()
        {
            if (interactable && gameObject.activeInHierarchy) onClick();
        }
    }
}
