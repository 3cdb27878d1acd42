/*
 * A concrete, serializable UnityEvent with one object argument, which Unity's serializer and
 * inspector can handle.
 */
using UnityEngine.Events;
using System;
using UnityEngine;




[Serializable]
public class UnityEvent : UnityEvent<object> {

}
