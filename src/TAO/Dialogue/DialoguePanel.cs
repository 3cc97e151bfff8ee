/*
 * A singleton UI panel that clones each prefab from its interface set as a hidden child and
 * returns the clones by type. Awake does this for the set assigned in the inspector.
 * SetInterfaceSet switches sets at runtime and destroys the earlier clones. Nodes such as ChatNode
 * then fetch a clone with GetDialogueInterface and show or hide it themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TAO.Dialogue
{
    public class DialoguePanel : SingletonMonoBehaviour<DialoguePanel>
    {
        [Header("Dialogue panel")]
        public DialogueInterfaceSet interfaceSet;

        private Dictionary<Type, DialogueInterface> instantiatedDict;

        protected override void Awake()
        {
            base.Awake();
            // The dictionary must exist before SetInterfaceSet runs, because InstantiateInterfaces
            // reads it.
            instantiatedDict = new Dictionary<Type, DialogueInterface>();
            if (interfaceSet != null)
                SetInterfaceSet(interfaceSet);
            else
                Debug.LogWarning("DialoguePanel - Not found default interfaceSet.");
        }

        // 设置界面Set
        public void SetInterfaceSet(DialogueInterfaceSet set)
        {
            interfaceSet = set;
            // 实例化对话面板中的预设对象
            InstantiateInterfaces();
        }

        public void TriggerNode(DialogueNode node)
        {
            // Only logs the node's type; the current node does not change.
            Debug.Log(node.GetType());
        }

        private void InstantiateInterfaces()
        {
            // Each copy is keyed by its concrete type. Two prefabs of the same type would make Add
            // throw. The copies of an earlier set go first.
            foreach (DialogueInterface old in instantiatedDict.Values)
                Destroy(old.gameObject);
            instantiatedDict.Clear();
            // Needs interfaceSet to be non-null; Awake checks this before calling, but
            // SetInterfaceSet passes its argument straight through.
            List<DialogueInterface> list = interfaceSet.GetAllDialogueNodeInterfaces();
            foreach (DialogueInterface di in list)
            {
                // The clones are parented to this panel's transform.
                GameObject copy = Instantiate(di.gameObject, transform);
                DialogueInterface instanceDI = copy.GetComponent<DialogueInterface>();
                instantiatedDict.Add(instanceDI.GetType(), instanceDI);
                // Clones start hidden until a node activates one, as ChatNode does in OnEnterNode.
                copy.SetActive(false);
            }
        }

        public T GetDialogueInterface<T>() where T : DialogueInterface
        {
            DialogueInterface result = null;
            // The lookup uses the exact type, so asking for a base type of the stored clone
            // misses. On a miss an error is logged and null is returned, and a caller that uses
            // the result then throws.
            if (!instantiatedDict.TryGetValue(typeof(T), out result))
            {
                Debug.LogErrorFormat("DialoguePanel - Not found node interface corresponding {0} type", typeof(T));
            }
            return (T)result;
        }
    }
}
