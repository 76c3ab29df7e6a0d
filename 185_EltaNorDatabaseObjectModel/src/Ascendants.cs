/*
 * Groups members under the unique name of a key member and rebuilds the ancestor path of a key
 * member by following each member's Parent link. Each key maps to an inner dictionary of members
 * indexed by their own UniqueName. GetPath only finds a member that was added under its own name
 * as key. Contains searches every group, while ContainsKey checks only the keys.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel
{
    public class Ascendants : IAscendants
    {
        /// <summary>
        /// Outer key is the key member's unique name; the inner dictionary maps member UniqueName
        /// to member.
        /// </summary>
        private Dictionary<string, Dictionary<string, IMember>> _ascendants;

        public Ascendants()
        {
            _ascendants = new Dictionary<string, Dictionary<string, IMember>>(0);
        }

        /// <summary>
        /// The group is created even when member is null, so a key can be registered with no
        /// members; adding the same UniqueName twice to one group throws from Dictionary.Add.
        /// </summary>
        public void AddAscendantMember(string keyMemberUniqeName, IMember member)
        {
            if (!_ascendants.ContainsKey(keyMemberUniqeName))
            {
                _ascendants.Add(keyMemberUniqeName, new Dictionary<string, IMember>(8));
            }

            if (member != null)
            {
                _ascendants[keyMemberUniqeName].Add(member.UniqueName, member);
            }
        }
        
        /// <summary>
        /// Path runs from the topmost ancestor down: for C whose parent is B whose parent is A,
        /// includingSelf true gives [A, B, C] and false gives [A, B]; unknown or null names give an
        /// empty list.
        /// </summary>
        public List<string> GetPath(string uniqueName, bool includingSelf)
        {
            List<string> path = new List<string>();

            if (uniqueName != null && _ascendants.ContainsKey(uniqueName) && _ascendants[uniqueName].ContainsKey(uniqueName))
            {
                IMember member = _ascendants[uniqueName][uniqueName];

                // The walk goes child to root, so the stack reverses it into root-first order.
                Stack<IMember> stack = new Stack<IMember>();

                if (includingSelf)
                {
                    stack.Push(member);
                }

                member = member.Parent;

                while (member != null)
                {
                    stack.Push(member);
                    member = member.Parent;
                }

                while(stack.Count > 0)
                {
                    path.Add(stack.Pop().UniqueName);
                }
            }

            return path;
        }

        public bool Contains(string uniqueName)
        {
            foreach (Dictionary<string, IMember> members in _ascendants.Values)
            {
                if (members.ContainsKey(uniqueName))
                {
                    return true;
                }
            }

            return false;
        }

        public bool ContainsKey(string uniqueName)
        {
            return _ascendants.ContainsKey(uniqueName);
        }

        /// <summary>
        /// A key registered with an empty group still makes this false.
        /// </summary>
        public bool IsEmpty
        {
            get { return _ascendants.Count <= 0; }
        }
    }
}
