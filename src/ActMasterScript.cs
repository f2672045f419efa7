using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActMasterScript : MonoBehaviour
{
    //  Catalogue

    // DEAD comes first, so a kind not yet found reads DEAD.
    public enum enumState { DEAD, DISCOVERED, NAMED }

    public List<ActPrefab> ActPrefabs = new List<ActPrefab>();


    [System.Serializable]
    public class ActPrefab
    {
        public string animalName;
        public enumState state;
        public Image image;
        public Sprite named;
        public Sprite discovered;
    }
}
