using UnityEngine;

public class CHelmetPage : CEquipPageBase
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
