/*
 * Holds a round's ball type list and an all-empty flag, starting true.
 */
using System.Collections.Generic;

public class TaiguRoundInfo  {

    public List<TaiguBallType> BallList = new List<TaiguBallType>();

    public bool m_bAllEmpty=true;

    public TaiguRoundInfo()
    {

    }

}
