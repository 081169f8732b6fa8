using UnityEngine;

// The effects shown on a hero by the ghost-mode skills.
public class CGhostEffectManager
{
	public static CGhostEffectManager Instance = new CGhostEffectManager();

	public CDamageNumber CreateDieNumber(Transform parent)
	{
		throw new System.NotImplementedException();
	}

	public CHeroParticle CreateStun(Transform parent)
	{
		throw new System.NotImplementedException();
	}

	public CHeroParticle CreateSlow(Transform parent)
	{
		throw new System.NotImplementedException();
	}

	public CHeroParticle CreateAngel(Transform parent)
	{
		throw new System.NotImplementedException();
	}

	public CHeroParticle CreateNoDie(Transform parent)
	{
		throw new System.NotImplementedException();
	}
}
