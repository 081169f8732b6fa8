/*
 * Loads an animation clip from a binary stream and fans calls for setup, colour, alpha, sort
 * order, costume and per-frame updates out to each entry of its item list.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class CAniClip
{
	string name = "test";
	public int m_MaxKeyFrameCnt;
	public CAniClipData m_Item = new CAniClipData();
	public bool m_bIsShadow;
	/// <summary>
	/// The constructor adds nothing to this list itself; the bulk setters and Update act only on
	/// what it holds.
	/// </summary>
	public List<CAniClipData> m_Items = new List<CAniClipData>();
	
	/// <summary>
	/// Reads in a fixed order that must match the writer: a length-prefixed name string, a 32-bit
	/// keyframe count, then the root item's data.
	/// </summary>
	public CAniClip(Transform parent, BinaryReader fp, CAniClipManager root)
	{
		name = fp.ReadString();
		m_MaxKeyFrameCnt = fp.ReadInt32();
		m_Item.Load(parent,fp,root,this);
	}
	public string Name { get { return name; } }
	public int KeyFrameLentght { get { return m_MaxKeyFrameCnt; } }
	
	public void InitFrameAndChild()
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].InitFrameAndChild();
		}
	}

	public void SetColor()
	{
		for (int i = 0; i < m_Items.Count;i++)
		{
			m_Items[i].SetColor();
		}
	}

	public void SetAlpha(float alpha)
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].SetAlpha(alpha);
		}
	}

	public void SetOrder(int idx)
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].SetOrder(idx);
		}
	}

	public void SetCostume(int partsIdx, int idx)
	{
        for (int i = 0; i < m_Items.Count; i++)
        {
			m_Items[i].SetCostume(partsIdx, idx);
        }
	}
	public CDelegate.voidStringArg m_AniEndDelegate;
	/// <summary>
	/// Visibility goes only to the root item m_Item, not to m_Items.
	/// </summary>
	public void Visible(bool bIsVisible)
	{
		m_Item.Visible(bIsVisible);
	}


	public void Update(int frame)
	{
		for (int i = 0; i < m_Items.Count; i++)
		{
			m_Items[i].Calculation_(frame);
		}
	}
}
