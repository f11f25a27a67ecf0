/*
 * JsonMission holds one line of missions.json with its flags stored as ints. SetMission copies it
 * into a Mission component, turning each nonzero flag into true and Type into a MissionType.
 */
using UnityEngine;

public class JsonMission
{
    public string Discription;
    public int Type;
    public int Goal;
    public int Current;
    public int Done;// => 1 true 0 false
    public int InOneRun;
    public int Active;
    public int Order;
}
public class Mission : MonoBehaviour
{
    public string       Discription;
    public MissionType  Type ;
    public int          Goal;
    public int          Current;
    public bool         Done;
    public bool         InOneRun;
    public bool         Active;
    public int          Order;

    public void SetMission(JsonMission m)
    {
        Discription = m.Discription;
        Type = (MissionType)m.Type;
        Goal = m.Goal;
        Current = m.Current;
        // Any nonzero value counts as true, not only 1.
        Done = m.Done != 0;
        InOneRun = m.InOneRun != 0;
        Active = m.Active != 0;
        Order = m.Order;

    }
    void Update()
    {

    }
}
