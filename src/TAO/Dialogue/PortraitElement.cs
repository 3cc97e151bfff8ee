/*
 * Wraps one portrait image. Awake picks which Image under the Images child to use, and the
 * portrait property, SetPortraitImage and CleanUp all read or write that image's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TAO.Dialogue
{
    public class PortraitElement : MonoBehaviour
    {
        public Sprite portrait
        {
            get { return portraitImageComp.sprite; }
            set { portraitImageComp.sprite = value; }
        }

        private Image portraitImageComp;

        private void Awake()
        {
            Image[] images = gameObject.transform.Find("Images").GetComponentsInChildren<Image>();
            // GetComponentsInChildren also includes an Image on Images itself, so this takes the
            // second Image found and needs at least two.
            portraitImageComp = images[1];
        }

        public void SetPortraitImage(Sprite portrait)
        {
            portraitImageComp.sprite = portrait;
        }

        public void CleanUp()
        {
            // Clears the sprite by setting it to null through the property.
            portrait = null;
        }
    }
}
