// Stand-in for UnityEngine's Animator (the Unity engine can't be had here): no animation runs; it keeps
// the bool and trigger parameters, so they can be read back. The controller's layers can't be authored
// here: the host lists their names in `layerNames`.
// (A list rather than a dictionary, so that Instantiate gives a copy its own values.)
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private class Parameter
        {
            public string name;
            public bool value;
        }

        // Stand-in only: the layer names of the controller, in order (index 0 is the base layer).
        public List<string> layerNames = new List<string> { "Base Layer" };

        private List<Parameter> parameters = new List<Parameter>();

        public void SetBool(string name, bool value)
        {
            foreach (Parameter p in parameters)
                if (p.name == name)
                {
                    p.value = value;
                    return;
                }
            parameters.Add(new Parameter { name = name, value = value });
        }

        // A trigger is a bool parameter that stays set until reset (no transition consumes it here).
        public bool GetBool(string name)
        {
            foreach (Parameter p in parameters)
                if (p.name == name)
                    return p.value;
            return false;
        }

        public void SetTrigger(string name)
        {
            SetBool(name, true);
        }

        public void ResetTrigger(string name)
        {
            SetBool(name, false);
        }

        public int GetLayerIndex(string layerName)
        {
            return layerNames.IndexOf(layerName);
        }

        // Nothing reads the weights back; a layer the controller lacks is an error, as in Unity.
        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (layerIndex < 0 || layerIndex >= layerNames.Count)
                Debug.LogError("Invalid Layer Index '" + layerIndex + "'");
        }

        // Back to the default state: parameters cleared.
        public void Rebind()
        {
            parameters.Clear();
        }
    }
}
