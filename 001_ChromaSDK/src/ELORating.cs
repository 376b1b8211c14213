using GameSparks.Core;
using System;
using UnityEngine;

/// <summary>
/// Elo rating.
/// </summary>
public class ELORating {

    /// <summary>
    /// Enum of rank types.
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// The values are used as indexes into rating, so their order must match the array slots.
        /// </summary>
        UNRANKED_1VS1 = 0,
        UNRANKED_2VS2 = 1,
        RANKED_1VS1 = 2,
        RANKED_2VS2 = 3,
        /// <summary>
        /// NONE is 4 and is past the end of the four-slot rating array, so it must never be used as
        /// an index.
        /// </summary>
        NONE = 4
    }

    /// <summary>
    /// Saved player's rating. Every player has 4 of these. Length of array depends on <see cref="RankType"/> enum.
    /// Set to 800 by default. Is updated when win / lose games.
    /// </summary>
    public float[] rating;

    /// <summary>
    /// Initializes a new instance of the <see cref="ELORating"/> class.
    /// </summary>
    public ELORating()
    {
        // Four slots, one for each rank type before NONE, and each starts at 800.
        rating = new float[4];
        for(int i=0; i<4; ++i)
        {
            rating[i] = 800f;
        }
    }

    /// <summary>
    /// Parse the specified GameSparks data.
    /// </summary>
    /// <returns>The parse.</returns>
    /// <param name="data">Data.</param>
    public void Parse(GSData data)
    {
        // A null payload keeps the current ratings unchanged.
        if(data == null)
        {
            return;
        }

        // Each key is optional; a missing key leaves that mode's earlier or default value in
        // place.
        var temp = data.GetFloat("Rating_Unranked1vs1");
        if(temp != null)
        {
            rating[(int)RankType.UNRANKED_1VS1] = (float)temp;
        }
        temp = data.GetFloat("Rating_Unranked2vs2");
        if (temp != null)
        {
            rating[(int)RankType.UNRANKED_2VS2] = (float)temp;
        }
        temp = data.GetFloat("Rating_Ranked1vs1");
        if (temp != null)
        {
            rating[(int)RankType.RANKED_1VS1] = (float)temp;
        }
        temp = data.GetFloat("Rating_Ranked2vs2");
        if (temp != null)
        {
            rating[(int)RankType.RANKED_2VS2] = (float)temp;
        }
    }

}
