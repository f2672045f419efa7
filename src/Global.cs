using System.Collections.Generic;
using UnityEngine;

public static class Global
{
    //  Globals

    public static bool DoNotRun;
    public static List<Act> Acts = new List<Act>();

    public enum enumEndGame { WIN, COMPLETE, SESSION }


    //  One creature in the water, filled by its own ActAnimalScript.
    public class Act
    {
        public int iAct;
        public ActAnimalScript AAS;
        public GameObject ActGO;
    }
}
