using UnityEngine;

public class CShieldPage : CEquipPageBase
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
