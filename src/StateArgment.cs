using UnityEngine;
using System.Collections;

/// <summary>
/// Arguments that travel with a gameplay message; by convention [0] is the sender's name.
/// </summary>
public class StateArgment {
    /***PRIVATE***/
    private ArrayList   m_aArgments = new ArrayList();
    /***PUBLIC***/
    public void         AddArgment(object iArgment) {
        m_aArgments.Add(iArgment);
    }
    //STANDARD
    public ArrayList    Argments {
        get {return m_aArgments;}
    }
}
