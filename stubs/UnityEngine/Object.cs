// Stand-in for the Unity engine: UnityEngine.Object, with Unity's null for destroyed objects,
// Instantiate, Destroy, DontDestroyOnLoad and FindObjectsOfType.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object CloneMembers()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Engine.Clone(original, null);
            copy.name = original.name + "(Clone)";
            if (copy.activeSelf) Engine.Activate(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var component = target as Component;
            Transform transform = component != null ? component.transform : ((GameObject)target).transform;
            while (transform.parent != null) transform = transform.parent;
            transform.gameObject.persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only live components are searched here, so FindObjectsOfType<GameObject>() returns
            // an empty array in this stub, whereas Unity also finds active GameObjects.
            return Engine.Live<Component>().OfType<T>().ToArray();
        }
    }
}
