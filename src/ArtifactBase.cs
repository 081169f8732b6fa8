using UnityEngine;

public  class CArtifactBase{

	public enum eArtifactType{
		RING,  		 //치유의 반지		Ring of Healing
		GAUNTLET,    //오우거의 파워건틀렛 Ogre Power Gauntlet
		MUGCUP,		 //바바리안의 술잔     Goblet of barbarians
		BELT,	     //오크의 벨트 		Belt of oak
		SCALE,		 //드래곤의 비늘		Scales of the Dragon
		BOOTS,		 //바람장화			Wind Boots
		ARROWHEAD,	 //엘프의 화살촉		Arrowhead of elf
		PICKAX,		 //드워프 곡괭이		Dwarf picks
		CLOVER,		 //네잎 클로버		Four Leaf Clover
		WHEEL,		 //노움의 톱니바퀴	   Cogwheel of Gnome
		SWORD,		 //고대인의 검		Sword of the Ancients
		MAX
	}

	public eArtifactType m_Type;
	public int m_Level = 1;
	
	public bool bIsCanUpdate()
	{
		if(m_Level == 5)
			return false;
		else
			return true;
	}
	
	//하위 함수들  머가 데미지 증가인지 체력 증가인지는 그 함수를 찾아보는 함수들이다. 
	public virtual float GetDamage(){return 0;}
	public virtual float GetCriDamage(){return 0;}
	public virtual float GetLucky(){return 0.0f;}
	public virtual float GetSpeed(){return 0.0f;}
	public virtual float GetGemChance(){return 0.0f;}
	public virtual float GetStrong(){ return 0;}
	public virtual float GetPotion(){return 0.0f;}
	public virtual float GetDefence(){return 0.0f;}
	public virtual float GetHealth(){return 0;}
	public virtual float GetGold(){return 0.0f;}
	public virtual float GetRegenTime(){return 0.0f;}
	
	public virtual string GetName(){return string.Empty;}
	public virtual int GetNextPrice(){ return 0;}
	public virtual float GetAmount(){return 0;}
}
