/*
 * Keeps a pool of reusable instances for each prefab listed in the inspector, keyed by the
 * prefab's name. Awake builds the pools once, creating initCount inactive copies of each prefab
 * under this object. Callers request an instance by name, and an inactive one is reactivated;
 * GetPrefabInstance also creates a new one when none is free. An instance counts as free whenever
 * it is inactive, so deactivating it anywhere returns it to the pool, and RecycleAllInstanceByPool
 * does this for a whole pool.
 */
using UnityEngine;
using System.Collections.Generic;
namespace pelvitor
{
    public class PrefabSpawner : MonoBehaviour
    {
        /// <summary>
        /// One inspector entry: the prefab and how many copies to create up front. An initCount of
        /// 0 or less creates none.
        /// </summary>
        [System.Serializable]
        public class PrefabPoolConfig
        {
            public GameObject prefabObj;
            public int initCount = 1;
        }
        public List<PrefabPoolConfig> prefabPoolConfigList;

        Dictionary<string, PrefabPool> mPrefabPoolDictionary;


        /// <summary>
        /// Tracks every instance ever made from one prefab; an instance is free exactly when its
        /// activeSelf is false.
        /// </summary>
        class PrefabPool
        {
            GameObject prefabObj;
            List<GameObject> instanceList;
            Transform parentTrans;
            public void Init(GameObject pObj, Transform parent, int initcount)
            {
                prefabObj = pObj;
                instanceList = new List<GameObject>();
                parentTrans = parent;
                for (int i = 0; i < initcount; i++)
                {
                    GameObject newobj = NewOneObj();
                    newobj.SetActive(false);
                    instanceList.Add(newobj);
                }
            }
            public GameObject NewOneObj()
            {
                GameObject obj = Object.Instantiate<GameObject>(prefabObj);
                // The scale is saved before SetParent and put back afterwards, because reparenting
                // keeps the world scale and would otherwise change localScale under a scaled
                // parent.
                Vector3 sc = obj.transform.localScale;
                obj.transform.SetParent(parentTrans);
                obj.transform.localScale = sc;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                return obj;
            }

            public GameObject GetOneObj()
            {
                foreach (var t in instanceList)
                {
                    if (t.activeSelf == false)
                    {
                        t.SetActive(true);
                        return t;
                    }
                }
                // When no inactive instance exists, the pool grows by one and keeps the new
                // object, so it is reused once it has been deactivated.
                GameObject gobj = NewOneObj();
                instanceList.Add(gobj);
                return gobj;
            }
            public GameObject TryGetOneObj()
            {
                foreach (var t in instanceList)
                {
                    if (t.activeSelf == false)
                    {
                        t.SetActive(true);
                        return t;
                    }
                }
                // Unlike GetOneObj, this never grows the pool, so callers must handle null when
                // every instance is active.
                return null;
            }
            public void RecycleAll()
            {
                foreach (var ins in instanceList)
                {
                    if (ins.activeSelf == true)
                    {
                        ins.SetActive(false);
                    }
                }
            }
            public GameObject GetPrefabObj()
            {
                return prefabObj;
            }
        }

        static PrefabSpawner instance = null;
        public static PrefabSpawner Instance
        {
            get
            {
                // Unity's == also counts a destroyed spawner as null, so a new one is looked up.
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(PrefabSpawner)) as PrefabSpawner;
                }
                return instance;
            }
        }
        Transform instanceRoot;
        bool mIsInited;

        void Awake ()
        {
            InstantiatePool();
        }
        void Start ()
        {

        }
        public void InstantiatePool ()
        {
            // The guard ensures that a call from another script before Awake, or any repeated
            // call, does not rebuild the pools.
            if (mIsInited)
                return;
            mIsInited = true;
            instanceRoot = transform;
            mPrefabPoolDictionary = new Dictionary<string, PrefabPool> ();
            foreach (var ppc in prefabPoolConfigList)
            {
                PrefabPool pool = new PrefabPool ();
                // A later entry whose prefab has the same name replaces the earlier pool in the
                // dictionary, while the earlier pool's copies remain under this object.
                mPrefabPoolDictionary[ppc.prefabObj.name] = pool;
                pool.Init (ppc.prefabObj, instanceRoot, ppc.initCount);
            }
        }
        public GameObject GetPrefabObj (string prefabName)
        {
            // An unknown name throws KeyNotFoundException from the dictionary indexer, and the
            // same applies to the methods below.
            return mPrefabPoolDictionary[prefabName].GetPrefabObj ();
        }
        public GameObject GetPrefabInstance (string prefabName)
        {
            return mPrefabPoolDictionary[prefabName].GetOneObj ();
        }
        public GameObject TryGetPrefabInstance (string prefabName)
        {
            return mPrefabPoolDictionary[prefabName].TryGetOneObj ();
        }

        public void RecycleAllInstanceByPool (string poolname)
        {
            mPrefabPoolDictionary[poolname].RecycleAll ();
        }
    }
}
