using UnityEngine;

public class CWeaponPage : CEquipPageBase
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
