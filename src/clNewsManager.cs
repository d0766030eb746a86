using UnityEngine;

/// <summary>
/// The game's news manager. Nothing calls it: it is only created and registered in clGameRefs.
/// </summary>
public class clNewsManager : MonoBehaviour {

   void Awake()
   {
      clGameRefs.pNewsManager = this;
   }
}
