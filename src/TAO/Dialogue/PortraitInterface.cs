/*
 * Holds portrait elements in a list addressed by index. Both methods index the list directly, so
 * an index outside it throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TAO.Dialogue
{
    public class PortraitInterface : DialogueInterface
    {
        public List<PortraitElement> portraitElements;

        public void SetPortrait(int index, Sprite portrait)
        {
            portraitElements[index].portrait = portrait;
        }

        public void SetActivePortrait(int index, bool active)
        {
            PortraitElement element = portraitElements[index];
            element.gameObject.SetActive(active);
        }
    }
}
