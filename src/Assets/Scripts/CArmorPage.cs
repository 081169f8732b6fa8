using UnityEngine;

public class CArmorPage : CEquipPageBase
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
