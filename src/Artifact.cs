/*
 * Creates artifact objects from an artifact-type enum value. Create switches on the type, builds
 * the matching subclass with the given level, and returns it as the base type. Any value without a
 * case yields null.
 */
using UnityEngine;

public class CArtifactFactory
{
	public CArtifactFactory()
	{

	}
	/// <summary>
	/// Level defaults to 1 and is passed unchanged to the subclass constructor. No factory instance
	/// is needed because Create is static.
	/// </summary>
	static public CArtifactBase Create(CArtifactBase.eArtifactType type, int level = 1)
	{
		switch(type)
		{
		case CArtifactBase.eArtifactType.ARROWHEAD:
			return new CArtifactArrowHead(level);
		case CArtifactBase.eArtifactType.BELT:
			return new CArtifactBelt(level);
		case CArtifactBase.eArtifactType.BOOTS:
			return new CArtifactBoots(level);
		case CArtifactBase.eArtifactType.CLOVER:
			return new CArtifactClover(level);
		case CArtifactBase.eArtifactType.GAUNTLET:
			return new CArtifactGauntlet(level);
		case CArtifactBase.eArtifactType.MUGCUP:
			return new CArtifactMugCup(level);
		case CArtifactBase.eArtifactType.PICKAX:
			return new CArtifactPickax(level);
		case CArtifactBase.eArtifactType.RING:
			return new CArtifactRing(level);
		case CArtifactBase.eArtifactType.SCALE:
			return new CArtifactScale(level);
		case CArtifactBase.eArtifactType.SWORD:
			return new CArtifactSword(level);
		case CArtifactBase.eArtifactType.WHEEL:
			return new CArtifactWheel(level);
		default:
			return null;
		}


	}
}
