/*
 * Orders cards ascending by their _index field, so sorting puts lower indexes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Compare Appear Card Index
/// </summary>
public class CompareAppearCardIndex : IComparer<CCard>
{
    public CompareAppearCardIndex()
    {

    }
    /// <summary>
    /// For example, a._index 3 and b._index 5 returns -1, and equal indexes return 0.
    /// </summary>
    public int Compare(CCard a, CCard b)
    {
        if (a._index > b._index)
        {
            return 1;
        }
        else if (a._index < b._index)
        {
            return -1;
        }

        return 0;
    }
}
