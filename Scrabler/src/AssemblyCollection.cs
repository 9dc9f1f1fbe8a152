using System;
using System.Collections.Generic;
using System.Reflection;

namespace Scrabler
{
    /// <summary>
    /// Assembly collection, contains data (Reflection.Assembly) and metadata (ScriptInfo)
    /// </summary>
    public class AssemblyCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Script infos are kept apart from the inner assembly list. Add appends to both lists in
        /// the same call.
        /// </summary>
        List<ScriptInfo> scriptInfos = new List<ScriptInfo>();
        /// <summary>
        /// Adds assembly to collection
        /// </summary>
        /// <param name="assembly">assembly</param>
        /// <param name="scrinf">scriptinformation</param>
        public void Add(Assembly assembly, ScriptInfo scrinf)
        {
            try
            {
                // A pair with either part null is skipped without any report.
                if (assembly != null && scrinf != null)
                {
                    List.Add(assembly);
                    scriptInfos.Add(scrinf);
                }
            }
            catch (Exception exc)
            {
                // Errors go to the tool's bug reporting and are not rethrown, so the caller gets
                // no sign that the add failed.
                Program.Bugtracking(exc);
            }
        }
        /// <summary>
        /// Adds multiple assemblies to collection
        /// </summary>
        /// <param name="assembly">assembly array</param>
        /// <param name="scriptinf">scriptinformation array</param>
        public void AddRange(Assembly[] assembly, ScriptInfo[] scriptinf)
        {
            try
            {
                if (assembly != null && scriptinf != null)
                {
                    // The loop is bounded by the assembly array only. If scriptinf is shorter, the
                    // indexing throws and the pairs added before it stay in the collection.
                    for (int i = 0; i < assembly.Length; i++)
                        Add(assembly[i], scriptinf[i]);
                }
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
            }
        }
        /// <summary>
        /// Returns the index of the assembly
        /// </summary>
        /// <param name="assembly">assembly</param>
        /// <returns>index</returns>
        public int IndexOf(Assembly assembly)
        {
            try
            {
                int i = -1;
                if (assembly != null)
                    i = List.IndexOf(assembly);
                return i;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                // -2 marks a failure that was reported, as distinct from -1, which means not
                // found.
                return -2;
            }
        }
        /// <summary>
        /// Removes an assembly and scriptinfo 
        /// </summary>
        /// <param name="assembly">assembly to remove</param>
        public void Remove(Assembly assembly)
        {
            try
            {
                if (assembly != null)
                {
                    List.Remove(assembly);
                    Type[] t;
                    // The loop walks a copy so that removing entries from scriptInfos inside it
                    // does not break the enumeration.
                    foreach (ScriptInfo item in scriptInfos.ToArray())
                    {
                        // now check if this scrinfo belongs to the provided assembly
                        t = assembly.GetTypes();
                        // A script info is matched to the assembly by its Title equalling the
                        // namespace of the first type the assembly returns, and every matching
                        // entry is removed, not just the first.
                        if (item.Title == t[0].Namespace)
                            scriptInfos.Remove(item);
                    }
                }
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
            }
        }
        /// <summary>
        /// Is the assembly in the collection?
        /// </summary>
        /// <param name="assembly">assembly to check for</param>
        /// <returns>true/false</returns>
        public bool Contains(Assembly assembly)
        {
            try
            {
                bool b = false;
                if (assembly != null)
                    b = List.Contains(assembly);
                return b;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                return false;
            }
        }
        /// <summary>
        /// Is this namespace within the collection?
        /// </summary>
        /// <param name="nameSpace">namespace to check</param>
        /// <returns>true/false</returns>
        public bool Contains(string nameSpace)
        {
            try
            {
                bool b = false;
                if (nameSpace != null)
                {
                    for (int i = 0; i < List.Count; i++)
                    {
                        Assembly a = (Assembly)List[i];
                        Type[] c = a.GetTypes();
                        // An assembly is identified by the namespace of the first type GetTypes
                        // returns; if GetTypes throws, the error is reported and false is
                        // returned.
                        if (c[0].Namespace == nameSpace)
                        {
                            b = true;
                            break;
                        }
                    }
                }
                return b;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                return false;
            }
        }
        /// <summary>
        /// Returns the index of a namespace
        /// </summary>
        /// <param name="nameSpace">namespace to find</param>
        /// <returns>Index of the namespace, -1 if nothing found</returns>
        public int IndexOf(string nameSpace)
        {
            try
            {
                int i = -1;

                if (nameSpace != null)
                {
                    for (int j = 0; j < List.Count; j++)
                    {
                        Assembly a = (Assembly)List[j];
                        Type[] c = a.GetTypes();
                        if (c[0].Namespace == nameSpace)
                        {
                            i = List.IndexOf(a);
                            break;
                        }
                    }
                }
                return i;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                // -2 means the scan failed and was reported; -1 means no assembly has this
                // namespace.
                return -2;
            }
        }
        /// <summary>
        /// Returns an assembly at the given index
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>acquired assembly</returns>
        public Assembly GetItem(int index)
        {
            try
            {
                Assembly result = null;
                // A negative index gives null. An index past the end throws inside List, is
                // reported, and also gives null.
                if (index >= 0)
                    result = (Assembly)List[index];
                return result;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                return null;
            }

        }
        /// <summary>
        /// Returns an assembly with the given namespace
        /// </summary>
        /// <param name="Namespace">namespace</param>
        /// <returns>acquired assembly</returns>
        public Assembly GetItem(string Namespace)
        {
            try
            {
                Assembly result = null;
                if (Namespace != null)
                {
                    // Contains runs the same namespace scan first, so a match walks the list
                    // twice.
                    if (Contains(Namespace))
                    {
                        for (int i = 0; i < List.Count; i++)
                        {
                            Assembly a = (Assembly)List[i];
                            Type[] c = a.GetTypes();
                            if (c[0].Namespace == Namespace)
                            {
                                result = a;
                                break;
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                return null;
            }
        }
        /// <summary>
        /// Returns the complete list of scriptinfo
        /// </summary>
        /// <returns>ScriptInfo list</returns>
        public List<ScriptInfo> ScriptInfoCollection()
        {
            try
            {
                // This returns the live list, so changes the caller makes to it change this
                // collection.
                return scriptInfos;
            }
            catch (Exception exc)
            {
                Program.Bugtracking(exc);
                return null;
            }
        }
    }
}
