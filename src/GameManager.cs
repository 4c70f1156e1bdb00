using UnityEngine;

/// <summary>
/// Keeps the choices and streak counters that the menu and the gameplay scenes hand to each other.
/// It survives scene loads the way IO does: the first instance stays, a later one is destroyed.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public int Selected_Level;
    public int Selected_Environment;
    public bool NextLevel;
    public bool isShop;
    public int gameplayshop;
    public int gameplayint;
    public bool isArrowStay;

    public int Continous_Fail;
    public int Continous_Pass;
    public int Fail_Ad;
    public int Complete_Ad;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
