using Object = UnityEngine.Object;

public static class ComponentHelper
{
    ///<example>
    /// ComponentHelper.CopyComponent<Rigidbody>(rigidbodyOriginal,gameObjectCopy);
    ///</example>
    ///<remarks>
    /// if the Component already exists, the properties and fields that can will be copied from Source to Destination
    /// If not all fields and properties are copied.
    /// Any SerializableFields are copied
    ///</remarks>
    /// <param name="original">Source Component you want to copy from</param>
    /// <param name="destination">GameObject you want to copy the Component to</param>
    /// <typeparam name="T"></typeparam>
    public static T CopyComponent<T>(T original, UnityEngine.GameObject destination) where T : UnityEngine.Component
    {
        // The runtime type of original is used, so a derived component is copied as that derived
        // type.
        var type = original.GetType();
        T copy = destination.GetComponent(type) as T;
        // An existing component of that type on the destination is reused. A new one is added only
        // when none exists.
        if (!copy)
        {
            copy = destination.AddComponent(type) as T;
        }

        // Copied fields can be restricted with BindingFlags
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            // GetFields() returns public fields only, and statics are skipped, so only public
            // instance state is copied.
            if (field.IsStatic)
            {
                continue;
            }

            field.SetValue(copy, field.GetValue(original));
        }

        System.Reflection.PropertyInfo[] properties = type.GetProperties();
        foreach (System.Reflection.PropertyInfo prop in properties)
        {
            // Read-only and write-only properties are skipped. "name" is skipped so that the
            // destination GameObject keeps its own name.
            if (!prop.CanWrite || !prop.CanRead || prop.Name == "name")
            {
                continue;
            }

            prop.SetValue(copy, prop.GetValue(original, null), null);
        }

        return copy;
    }
}
