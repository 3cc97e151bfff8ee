/*
 * Generic base that stores an instance of T in a static property during Awake. When
 * dontDestroyOnLoad is set, a later duplicate destroys its own GameObject, and the first instance,
 * if it sits at the hierarchy root, survives scene loads while playing. When the flag is not set,
 * each new instance overwrites the static reference. OnDestroy clears the reference only when
 * dontDestroyOnLoad is false.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    //==============================================
    //シングルトンの実装
    public static T instance { get; protected set; }

    [Header("Singleton component")]
    public bool dontDestroyOnLoad; //Scene切り替えで削除しない場合はチェックを入れる。

    //==============================================
    //ライフサイクル
    protected virtual void Awake()
    {
        // Subclasses that override Awake or OnDestroy need to call the base method, or
        // registration or cleanup is skipped.
        InitializeSingleton();
    }

    protected virtual void OnDestroy()
    {
        CleanUpOnDestroy();
    }

    //==============================================
    //Singletonの初期化と、削除
    void InitializeSingleton()
    {
        if (instance == null || instance != this)
        {
            if (dontDestroyOnLoad)
            {
                if (instance != null)
                {
                    Destroy(gameObject);
                    return;
                }
                else if (Application.isPlaying && transform.root == transform)
                {
                    // Unity keeps only root GameObjects across loads, which is why the root check
                    // comes first.
                    DontDestroyOnLoad(this.gameObject);
                }
            }
            instance = this as T;
        }
    }
    void CleanUpOnDestroy()
    {
        if (dontDestroyOnLoad == false)
        {
            instance = null;
        }
    }
}
