/*
 * Data record for one wave entry: a time, a WaveType, a list of integer values that the
 * constructor seeds with one value, a position, a speed and an AntiNumbScript behaviour, all
 * stored as passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveElement {
    public float m_Time;
    public WaveType m_WaveType;
    public List<int> m_Value=new List<int>();
    public AntiNumbScript.AntiNumbBehaviour m_Behaviour;
    public Vector3 m_PopPosition=Vector3.zero;
    public float m_Speed=1f;

    public WaveElement(float _Time, WaveType _Type, int _Value,Vector3 _PopPosition, float _speed, AntiNumbScript.AntiNumbBehaviour _behaviour)
    {
        this.m_Time = _Time;
        this.m_WaveType = _Type;
        this.m_Value.Add(_Value);
        this.m_PopPosition = _PopPosition;
        this.m_Speed = _speed;
        this.m_Behaviour = _behaviour;
    }
}
