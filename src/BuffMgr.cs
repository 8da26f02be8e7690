/*
 * Holds a unit's buffs in a fixed array of slots. Each BuffEntity records its own slot Index and
 * Target, so removal needs no search. BaseUnit creates one manager per unit in Init and does the
 * duplicate-type and unit-type filtering before calling AddBuff.
 */
using UnityEngine;

public class BuffMgr
{
    private BuffEntity[] buffArray;
    private readonly int length;

    private int curIndex;

    public BuffMgr(BaseUnit t, int len)
    {
        target = t;
        length = len;
        buffArray = new BuffEntity[length];
    }

    public BaseUnit target { get; set; }

    /// <summary>
    /// Takes the first free slot. With length 4 and slots 0 and 2 taken, the buff goes to slot 1.
    /// Returns false, with Index left at -1, when every slot is full.
    /// </summary>
    public bool AddBuff(BuffEntity buf)
    {        
        buf.Index = -1;
        for (int i = 0; i < length; i++)
        {
            if (buffArray[i] == null)
            {
                buffArray[i] = buf;
                buf.Index = i;
                buf.Target = target;
                buf.OnAdd(target);
                return true;
            }
        }
        if(buf.Index == -1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The slot is cleared before OnRemove runs. A buff with Index -1 is ignored, so removing it
    /// twice does nothing.
    /// </summary>
    public void RemoveBuff(BuffEntity buff)
    {
        if (buff.Index >=0 )
        {
            buffArray[buff.Index] = null;
            buff.Index = -1;
            buff.OnRemove(target);
            buff.Target = null;
        }
    }

    public void RemoveAll()
    {
        for (int i = 0; i < length; i++)
        {
            if (buffArray[i] != null)
            {
                RemoveBuff(buffArray[i]);

            }
        }
    }

    /// <summary>
    /// Slot order. A buff that removes itself in OnEffect just clears its slot, and the loop goes
    /// on.
    /// </summary>
    public void UpdateAll()
    {
        for (int i = 0; i < length; i++)
        {
            if (buffArray[i] != null)
            {
                buffArray[i].OnEffect(target);
            }

        }
    }

    public bool  IsBuffExist(BuffTemplate.BuffType type)
    {
        for (int i = 0; i < length; i++)
        {
            if (this.buffArray[i] != null && this.buffArray[i].getType() == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false only while a SHD buff is active. It does not change HP.
    /// </summary>
    public bool TakeDamage(int damage)
    {
        if (IsBuffExist(BuffTemplate.BuffType.SHD))
        {
            return false;
        }
        return true;
    }
}
