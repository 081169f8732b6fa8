using UnityEngine;

public class CGameMainEX : CGameMain {

    public override void Init()
    {
        base.Init();

    }

    // Use this for initialization
    void Start()
    {
        // Runs Init once, when Unity first enables this component.
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
