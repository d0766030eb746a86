/*
 * Holds the scene folders that parent spawned balls and particles, and lets callers show or hide
 * the playfield, empty both folders, or get a parent by enemy type.
 */
using UnityEngine;

public class clPlayfield : MonoBehaviour {
		[System.Serializable]
		public class clTransform{
				public Transform pBalls;
				public Transform pParticles;
		}

		private Transform pTransform;
		public clTransform pFolder;

		public void mEnabled(bool aEnabled){
				pTransform.gameObject.SetActive(aEnabled);
		}

		public void mReset(){
				foreach(Transform pBall in pFolder.pBalls){
						Destroy(pBall.gameObject);
				}
				foreach(Transform pParticle in pFolder.pParticles){
						Destroy(pParticle.gameObject);
				}
		}

		public Transform mGetParentFolder(int aType){
				switch(aType){
				case clEnemyList.cENEMY_TYPE_BALL:
						return pFolder.pBalls;
				case clEnemyList.cENEMY_TYPE_PARTICLES:
						return pFolder.pParticles;
				// Any other enemy type gets null, so callers must handle a missing parent.
				default:
						return null;
				}
		}

		void Awake () {
				pTransform = gameObject.transform;
		}
}
