// Stand-in for the UltimateSurvival kit's startup item loader: queued items go into named containers,
// each printed as it goes in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival.Debugging
{
    public class StartupItems : MonoBehaviour
    {
        readonly List<(string item, int count, string container)> queue = new List<(string, int, string)>();
        public Dictionary<string, List<string>> Containers = new Dictionary<string, List<string>>();

        public void ClearInventorylist() => queue.Clear();

        public void SetUpList(string itemName, int count, string containerName) => queue.Add((itemName, count, containerName));

        public void AddItems()
        {
            foreach (var (item, count, container) in queue)
            {
                if (!Containers.ContainsKey(container)) Containers[container] = new List<string>();
                for (int i = 0; i < count; i++) Containers[container].Add(item);
                Console.WriteLine("items: " + count + " " + item + " into " + container);
            }
            queue.Clear();
        }
    }
}

namespace UltimateSurvival
{
    // Stand-in for the kit's day cycle: only the hour that a level sets.
    public class TimeOfDay : MonoBehaviour
    {
        public int m_CurrentHour;
    }
}
