/*
 * When an object tagged "Player" enters this trigger, it asks MapManager to move to nextMapNum;
 * the entry checks happen there.
 */
using UnityEngine;
using TAO.Dialogue;

public class MapGate : MonoBehaviour
{
    public int nextMapNum;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            MapManager.Instance.ChangeMap(nextMapNum);
        }
    }
}
