using UnityEngine;

// What an animation's attack box touched, handed to CObjBase.ColliderEnterTrigger.
public class CDamagedObjAndEffType
{
	public Component Data;
}
