/*
 * Builds a list of buttons at runtime. Each AddButton clones the button prefab under the layout
 * group found in Awake, sets the clone's label and click action, and records it. CleanUp destroys
 * every recorded button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TAO.Dialogue
{
    public class ChoiceInterface : DialogueInterface
    {
        public GameObject interfaceButtonPrefab;
        private Transform layoutTransform;
        private List<ActionBindButton> interfaceButtonList;

        private void Awake()
        {
            // Takes the first horizontal or vertical layout group on this object or its children;
            // if there is none, Awake throws on hvlg.transform.
            HorizontalOrVerticalLayoutGroup hvlg = GetComponentInChildren<HorizontalOrVerticalLayoutGroup>();
            layoutTransform = hvlg.transform;

            interfaceButtonList = new List<ActionBindButton>();
        }

        public void AddButton(string buttonString, Action buttonAction)
        {
            GameObject buttonObject = Instantiate(interfaceButtonPrefab, layoutTransform);
            ActionBindButton bindButton = buttonObject.GetComponent<ActionBindButton>();
            bindButton.text = buttonString;
            bindButton.onClickAction = buttonAction;
            interfaceButtonList.Add(bindButton);
        }

        public void CleanUp()
        {
            for (int i = 0; i < interfaceButtonList.Count; i++)
            {
                Destroy(interfaceButtonList[i].gameObject);
            }
            // The list is cleared so that a later CleanUp acts only on buttons added after this
            // one.
            interfaceButtonList.Clear();
        }
    }
}
