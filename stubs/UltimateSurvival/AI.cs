// Stand-in for the UltimateSurvival kit's AI: a brain's vitals and point-based actions.
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival.AI
{
    public class AIBrain : MonoBehaviour
    {
        public AISettings Settings = new AISettings();
    }

    public class AISettings
    {
        public AIVitals Vitals = new AIVitals();
    }

    public class AIVitals
    {
        public bool IsHungry;
    }

    public static class ET
    {
        public enum ActionRepeatType { Single }
    }
}

namespace UltimateSurvival.AI.Actions
{
    public class StateData : Dictionary<string, bool>
    {
        /// <summary>
        /// Unlike Dictionary.Add, a repeated name overwrites its value instead of throwing.
        /// </summary>
        public new void Add(string name, bool value) => this[name] = value;
    }

    // An action that walks its brain to one of its points.
    public class PointBased
    {
        public int m_Priority;
        public bool m_IsInterruptable;
        public ET.ActionRepeatType m_RepeatType;
        public StateData Preconditions = new StateData();
        public StateData Effects = new StateData();
        public List<Vector3> m_Points = new List<Vector3>();
        public Vector3 m_Destination;
        int m_CurrentPoint = -1;

        public virtual void OnStart(AIBrain brain) { }

        public virtual bool CanActivate(AIBrain brain) => m_Points.Count > 0;

        public void ChangePatrolPoint()
        {
            m_CurrentPoint = (m_CurrentPoint + 1) % m_Points.Count;
            m_Destination = m_Points[m_CurrentPoint];
        }
    }
}
