using UnityEngine;

public class PlayerWeapon : MonoBehaviour
{
    public GameObject weapon;

    //If weapon can only shoot if theres a projectile in the scene 
    //i.e. basketball
    public bool canUse;
    bool disabled;

    // Use this for initialization
    void Start()
    {
        Disable();
    }

    public void Enable()
    {
        weapon.SetActive(true);
        disabled = false;
    }
    public void Disable()
    {
        weapon.SetActive(false);
        disabled = true;
    }
    public bool IsDisabled()
    {
        return disabled;
    }
}
