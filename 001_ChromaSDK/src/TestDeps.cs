/*
 * Invokes the inspector-assigned m_MyEvent once when Start runs; every other method here has an
 * empty body.
 */
using UnityEngine;
using UnityEngine.Events;

public class TestDeps : MonoBehaviour {

    public UnityEvent
    m_MyEvent;

    private void Start() {
        m_MyEvent.Invoke();
    }

    private void Update() {
    }

    public void Test(ref string tmp) {
    }

    public void Xpto() {
    }

    public void Xpto2(int xpto) {
    }

    public void Xpto3(bool xpto) {
    }

    public void Xpto4(ScriptableObject so) {
    }

}
