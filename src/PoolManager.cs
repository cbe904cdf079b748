/*
 * Keeps pre-created copies of effect prefabs and hands them out in turn instead of creating new
 * ones. Awake fills each pool whose world is All or matches the level prefix, parking the copies
 * at a far-off position under this object. Instantiate finds a pool by name, moves its next copy
 * into place, plays its particle system if it has one, advances the counter and sends
 * MsgInstantiateFxObject to the copy.
 */
using System;
using UnityEngine;
public class PoolManager : UnitySingleton<PoolManager>
{
	[Serializable]
	public class PoolObject
	{
		public string name;
		public enum InitWorld{All,World1,World2,World3,BossLevel,TimeLevel};
		public InitWorld initWorld;
		public int count;
		public GameObject prefab;
		public bool includeParticleSystem;
		
		[HideInInspector] public GameObject[] items;
		[HideInInspector] public int _objectId;
		[HideInInspector]
		public GameObject currentObject;
		[HideInInspector]
		public ParticleSystem[] particleSystem;
		public readonly Vector3 safePosition=new Vector3(-999,-999,0);
		
		public int objectId{
			// The counter wraps around the pool size: with count 3, calls return copies 0, 1, 2,
			// then 0, so the oldest copy is reused.
			get{return _objectId%count;}
		}
	}
	public PoolObject[] poolObjects;
	
	void Awake(){
		ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
		for (int i = 0; i < poolObjects.Length; i++) {
			// The enum name is compared as text, so World2 matches only a level prefix of exactly
			// World2.
			if(poolObjects[i].initWorld!=PoolObject.InitWorld.All && poolObjects[i].initWorld.ToString()!=GameManager.Instance.levelPrefixName){
				continue;
			}

			if(poolObjects[i].count==0 || poolObjects[i].prefab==null){
				continue;
			}
			poolObjects[i].items=new GameObject[poolObjects[i].count];
			if(poolObjects[i].includeParticleSystem){
				poolObjects[i].particleSystem=new ParticleSystem[poolObjects[i].count];
			}
			for (int j = 0; j < poolObjects[i].count; j++) {
		    	poolObjects[i].items[j]= Instantiate(poolObjects[i].prefab,poolObjects[i].safePosition, Quaternion.identity) as GameObject;
                // Copies are numbered with zero padding: index 3 becomes _003 and index 12 becomes
                // _012.
                poolObjects[i].items[j].name=poolObjects[i].prefab.name+"_"+(j<10 ? "00" : "0")+j;
				poolObjects[i].items[j].transform.parent = transform;
				if(poolObjects[i].includeParticleSystem){
					poolObjects[i].particleSystem[j]=poolObjects[i].items[j].GetComponentInChildren<ParticleSystem>();
				}
			}
		}
	}
	
	
	public GameObject Instantiate(string name,Vector3 position,Quaternion rotation)
	{
		// If no pool has the given name, pool 0 is used.
		int _poolObjectId=0;
		for (int i = 0; i < poolObjects.Length; ++i) {
			if(poolObjects[i].name==name){
				_poolObjectId=i;
				break;
			}
		}
		poolObjects [_poolObjectId].currentObject = poolObjects [_poolObjectId].items [poolObjects [_poolObjectId].objectId];
		poolObjects [_poolObjectId].currentObject.transform.position = position;
		poolObjects [_poolObjectId].currentObject.transform.rotation = rotation;
		if( poolObjects [_poolObjectId].includeParticleSystem){
			poolObjects [_poolObjectId].particleSystem [poolObjects [_poolObjectId].objectId].Play ();
		}
		poolObjects [_poolObjectId]._objectId++;
		poolObjects [_poolObjectId].currentObject.SendMessage("MsgInstantiateFxObject",SendMessageOptions.DontRequireReceiver);
		return poolObjects [_poolObjectId].currentObject;
	}
}
