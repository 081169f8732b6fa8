using UnityEngine;

// The effects shown on a hero by the ghost-mode skills, made on him when the race starts.
public class CGhostEffectManager
{
	/// <summary>
	/// One shared instance. It keeps no state, so every call makes a new object under the given
	/// parent.
	/// </summary>
	public static CGhostEffectManager Instance = new CGhostEffectManager();

	// The seconds a downed hero waits, on a copy of the coin manager's damage number.
	public CDamageNumber CreateDieNumber(Transform parent)
	{
		GameObject obj = (GameObject)Object.Instantiate(CStaticValues.m_CoinManager.m_DamageNumberObj);
		obj.name = "ghostDie";
		// SetParent with one argument keeps the world position, which is Unity's default.
		obj.transform.SetParent(parent);
		return obj.GetComponent<CDamageNumber>();
	}

	public CHeroParticle CreateStun(Transform parent)
	{
		return CreateParticle("ghostStun", parent);
	}

	public CHeroParticle CreateSlow(Transform parent)
	{
		return CreateParticle("ghostSlow", parent);
	}

	public CHeroParticle CreateAngel(Transform parent)
	{
		return CreateParticle("ghostAngel", parent);
	}

	public CHeroParticle CreateNoDie(Transform parent)
	{
		return CreateParticle("ghostNoDie", parent);
	}

	// A particle on the hero, stopped (out of sight) until its skill plays it.
	CHeroParticle CreateParticle(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<ParticleSystem>();
		obj.transform.SetParent(parent);
		CHeroParticle particle = obj.AddComponent<CHeroParticle>();
		particle.Init();
		particle.Stop();
		return particle;
	}
}
