/*
 * Keeps the player's three currency balances. Each is stored as the value returned by
 * CUtile.EncodingAndDecodingInt, and its property passes the field back through the same call on
 * read.
 */
using GooglePlayGames;
using UnityEngine;

public class CGoods
{
    /// <summary>
    /// The raw fields hold the transformed form, so other code should read and write through Money,
    /// Cash and ArtiGem, not these fields.
    /// </summary>
    public int m_Money;
    public int m_Cash;
    public int m_ArtiGem;
    public int Money
    {
        get
        {
            return CUtile.EncodingAndDecodingInt(m_Money);
        }
        set
        {
            m_Money = CUtile.EncodingAndDecodingInt(value);
        }
    }
    public int Cash
    {
        get
        {
            return CUtile.EncodingAndDecodingInt(m_Cash);
        }
        set
        {
            m_Cash = CUtile.EncodingAndDecodingInt(value);
        }
    }
    public int ArtiGem
    {
        get
        {
            return CUtile.EncodingAndDecodingInt(m_ArtiGem);
        }
        set
        {
            m_ArtiGem = CUtile.EncodingAndDecodingInt(value);
        }
    }

    /// <summary>
    /// Uses the setters, so each zero is stored in transformed form.
    /// </summary>
    public void Reset()
    {
        Money = 0;
        Cash = 0;
        ArtiGem = 0;
    }
}
