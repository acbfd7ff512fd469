/*
 * Holds a fixed table of 36 integer counts addressed by slot, with element-wise add and subtract
 * operators that build a new list and leave both operands unchanged.
 */
using UnityEngine;

public class ItemCountList
{
    private int[] Data = new int[36];
    /// <summary>
    /// nCount is separate from the array, so changing it does not resize Data.
    /// </summary>
    public int nCount = 36;

    public int GetData(int nIndex)
    {
        // Indexes outside 0 to 35 throw IndexOutOfRangeException.
        return Data[nIndex];
    }

    public void SetData(int nIndex, int nData)
    {
        Data[nIndex] = nData;
    }

    public void AddData(int nIndex, int nAddData)
    {
        Data[nIndex] += nAddData;
    }

    public void DataClear()
    {
        for (int i = 0; i < Data.Length; i++)
        {
            Data[i] = 0;
        }
    }

    public static ItemCountList operator -(ItemCountList c1, ItemCountList c2)
    {
        ItemCountList Result = new ItemCountList();
        for (int i = 0; i < Result.Data.Length; i++)
        {
            // Results are not clamped: slot 2 holding 5 minus 7 gives -2.
            Result.Data[i] = c1.Data[i] - c2.Data[i];
        }
        return Result;
    }

    public static ItemCountList operator +(ItemCountList c1, ItemCountList c2)
    {
        ItemCountList Result = new ItemCountList();
        for (int i = 0; i < Result.Data.Length; i++)
        {
            Result.Data[i] = c1.Data[i] + c2.Data[i];
        }
        return Result;
    }
}
