/*
 * Reuses instances of prefabs instead of destroying and recreating them, with one pool per prefab
 * created on first spawn. A pool reuses an inactive instance if it has one, or else instantiates a
 * new one tagged with an ObjectPoolMember that points back to the pool. Despawning deactivates the
 * object and parks it in a pending stack. Each Update moves pending objects into the reusable
 * stack, so a despawned object can be spawned again only after the next Update. Objects not made
 * by a pool are destroyed instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPoolManager : MonoBehaviour
{
	protected static ObjectPoolManager m_Instance = null;

	private GameObject m_ObjectPoolParent;
    /// <summary>
    /// Keyed by prefab reference, so each prefab asset gets exactly one pool.
    /// </summary>
    private Dictionary<GameObject, ObjectPool> m_ObjectPools = new Dictionary<GameObject, ObjectPool>();

	////
	//// General Unity callbacks
	////
	void Awake()
    {
		m_Instance = this;

        // Every pool's parent object is placed under this one object in the hierarchy.
        m_ObjectPoolParent = new GameObject();
        m_ObjectPoolParent.name = "ObjectPools";
	}
	
    // Update is called once per frame
    void Update()
    {
        foreach (ObjectPool pool in m_ObjectPools.Values)
        {
            // Recycling here is what delays reuse of a despawned object by one Update.
            pool.RecycleObjects();
        }
    }

	////
	//// External functions
	////
    public static GameObject SpawnObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (m_Instance == null)
        {
            // Callers get null when no manager exists.
            return null;
        }

        // The prefab must be non-null: AddPool skips a null prefab, and the lookup on the next
        // line would then throw.
        m_Instance.AddPool(prefab);
        return m_Instance.m_ObjectPools[prefab].Spawn(position, rotation);
    }

    public static void DespawnObject(GameObject obj)
    {
        ObjectPoolMember objectPoolMember = obj.GetComponent<ObjectPoolMember>();
        if (objectPoolMember == null)
        {
            // Anything not created through a pool is destroyed outright.
            GameObject.Destroy(obj);
            return;
        }

        objectPoolMember.m_OwnerPool.Despawn(obj);
    }

	////
	//// Helper functions
	////
    private void AddPool(GameObject prefab)
    {
        if (prefab != null && !m_ObjectPools.ContainsKey(prefab))
        {
            m_ObjectPools[prefab] = new ObjectPool(prefab, m_ObjectPoolParent);
        }
    }

	////
	//// Helper classes
	////
    private class ObjectPool
    {
        private GameObject m_Prefab;

        /// <summary>
        /// Objects despawned since the last Update, waiting to be recycled.
        /// </summary>
        private Stack<GameObject> m_DestroyedObjects;
        /// <summary>
        /// Deactivated objects ready to be handed out by Spawn.
        /// </summary>
        private Stack<GameObject> m_InactiveObjects;

        private GameObject m_ParentObject;

        public ObjectPool(GameObject prefab, GameObject parent)
        {
            m_Prefab = prefab;

            m_DestroyedObjects = new Stack<GameObject>();
            m_InactiveObjects = new Stack<GameObject>();

            m_ParentObject = new GameObject();
            m_ParentObject.name = prefab.name + "Pool";
            m_ParentObject.transform.SetParent(parent.transform);
        }

        public GameObject Spawn(Vector3 position, Quaternion rotation)
        {
            GameObject obj;
            if (m_InactiveObjects.Count == 0)
            {
                obj = GameObject.Instantiate(m_Prefab, position, rotation);
                // New instances are grouped under this pool's parent object.
                obj.transform.SetParent(m_ParentObject.transform);

                ObjectPoolMember objectPoolMember = obj.AddComponent<ObjectPoolMember>();
                objectPoolMember.m_OwnerPool = this;
            }
            else
            {
                obj = m_InactiveObjects.Pop();

                // An object destroyed while it sat inactive reads as null, so spawning retries
                // with the next entry and instantiates once the stack is empty.
                if (obj == null)
                {
                    return Spawn(position, rotation);
                }
            }

            // Needed for reused objects, which keep the transform they had when they were
            // despawned.
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);

            return obj;
        }

        public void Despawn(GameObject obj)
        {
            obj.SetActive(false);
            m_DestroyedObjects.Push(obj);
        }

        public void RecycleObjects()
        {
            foreach (GameObject obj in m_DestroyedObjects)
            {
                // Objects destroyed after being despawned are dropped here.
                if (obj != null)
                {
                    m_InactiveObjects.Push(obj);
                }
            }

            m_DestroyedObjects.Clear();
        }
    }

    /// <summary>
    /// Marker component that lets DespawnObject find an instance's owning pool.
    /// </summary>
    private class ObjectPoolMember : MonoBehaviour
    {
        public ObjectPool m_OwnerPool;
    }
}
