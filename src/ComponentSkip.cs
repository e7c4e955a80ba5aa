/*
 * Caches the LockBase on the same object at Start and holds a skip ID and a consume amount, which
 * defaults to 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComponentSkip : MonoBehaviour
{
    public string m_SkipID;
    LockBase m_Lock;
    public int m_Consume = 10;

    void Start()
    {
        m_Lock = GetComponent<LockBase>();
    }

    void Update()
    {

    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }
}
