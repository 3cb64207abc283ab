/*
 * Delegate types for callbacks that take nothing, a float ratio, an int index or a UnityEngine
 * Object.
 */
using UnityEngine;

public delegate void Action_Callback();

public delegate void Action_CallbackF(float ratio);

public delegate void Action_CallbackI(int index);

public delegate void Action_CallbackO(Object obj);
