/*
 * Hides its GameObject a random one to two seconds after each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbaTextSetfalse : MonoBehaviour
{
    float Timer;

    private void OnEnable()
    {
        Timer = Random.Range(1f, 2f);
        Invoke("setFalse", Timer);
    }

    void setFalse()
    {
        gameObject.SetActive(false);
    }
}
