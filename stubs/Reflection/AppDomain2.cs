// Stand-in for the missing TelriRo library: finds the classes, in every assembly loaded in the
// current AppDomain, that implement an interface (or derive from a class).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TelriRo.Reflection
{
    public static class AppDomain2
    {
        // includeAbstract false leaves out abstract classes and open generic classes, so every
        // type returned can be instantiated. Types that fail to load are skipped.
        public static IEnumerable<Type> GetClassesSupportingInterface(Type interfaceType, bool includeAbstract)
        {
            if (interfaceType == null)
                throw new ArgumentNullException("interfaceType");

            List<Type> classes = new List<Type>();
            HashSet<Type> seen = new HashSet<Type>();

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type type in types)
                {
                    try
                    {
                        if (type == null || !type.IsClass || type == interfaceType)
                            continue;
                        if (!includeAbstract && (type.IsAbstract || type.ContainsGenericParameters))
                            continue;
                        if (interfaceType.IsAssignableFrom(type) && seen.Add(type))
                            classes.Add(type);
                    }
                    catch (TypeLoadException)
                    {
                    }
                }
            }

            return classes;
        }
    }
}
