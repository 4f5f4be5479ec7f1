using UnityEngine;

/// <summary>
/// Base of the screens that set themselves up in Init, which runs at Start.
/// </summary>
public abstract class ParentInterface : MonoBehaviour
{
    public abstract void Init();

    void Start()
    {
        Init();
    }
}
