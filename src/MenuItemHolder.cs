using UnityEngine;

/// <summary>
/// A gun menu item: go is the gun that it holds.
/// </summary>
public class MenuItemHolder : MonoBehaviour
{
    public GameObject go;
}
