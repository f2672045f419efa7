using UnityEngine;

public class ActAnimalScript : MonoBehaviour
{
    public bool ActDead;


    void Awake()
    {
        // A creature registers itself under the catalogue index of the kind its tag names.
        ActMasterScript AMS = FindObjectOfType<ActMasterScript>();
        Global.Acts.Add(new Global.Act { iAct = AMS.ActPrefabs.FindIndex(p => p.animalName == tag), AAS = this, ActGO = gameObject });
    }
}
