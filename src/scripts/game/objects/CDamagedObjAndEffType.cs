using UnityEngine;

// What an animation's attack box touched, handed to CObjBase.ColliderEnterTrigger: the actor hit (its
// CAniClipManager) and the attack box's collider effect type from the animation data.
public class CDamagedObjAndEffType
{
	public Component Data;
	public int EffType;
}
