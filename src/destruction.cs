using UnityEngine;

/// <summary>
/// A breakable object of an arcade level. Once crushed it is deactivated, so it scores only once.
/// </summary>
public class destruction : MonoBehaviour
{
    public void Crushing()
    {
        gameObject.SetActive(false);
        ControllerArcade.arcadescript.AddExternalScore();
    }
}
