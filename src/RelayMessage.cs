/*
 * Sends one call out two ways. Each Relay method first invokes its matching public delegate, if
 * one is set. It then forwards the same argument by SendMessage to the named method on the
 * serialized target object. Both the target and the method name can be changed at runtime through
 * the properties.
 */
using System;
using UnityEngine;

public class RelayMessage : MonoBehaviour {
	
	public Action onRelay;
	public Action<bool> onRelayWithBool;
	public Action<int> onRelayWithInt;
	public Action<float> onRelayWithFloat;
	public Action<GameObject> onRelayWithObject;

	[SerializeField] GameObject scriptOfMethod = null;
	[SerializeField] string method;

	public GameObject ScriptOfMethod { get { return scriptOfMethod; } set { scriptOfMethod = value; } }
	public string Method { get { return method; } set { method = value; } }


	public void Relay () {
		if(onRelay != null) {
			onRelay();		
		}
		
		// The parameterless relay still goes through SendMessage, passing null as the argument.
		RelayWithParam(null);
	}

	public void RelayWithBool (bool param) {
		if(onRelayWithBool != null) {
			onRelayWithBool(param);
		}
		
		RelayWithParam(param);
	}

	public void RelayWithInt (int param) {
		if(onRelayWithInt != null) {
			onRelayWithInt(param);
		}
		
		RelayWithParam(param);
	}

	public void RelayWithFloat (float param) {
		if(onRelayWithFloat != null) {
			onRelayWithFloat(param);
		}
		
		RelayWithParam(param);
	}
	
	public void RelayWithObject (GameObject param) {
		if(onRelayWithObject != null) {
			onRelayWithObject(param);
		}
		
		RelayWithParam(param);
	}
	
	private void RelayWithParam (object param) {
		if(scriptOfMethod != null && !string.IsNullOrEmpty(method)) {
			// DontRequireReceiver stops a missing method from raising an error; nothing is sent
			// unless both the target and the method name are set.
			scriptOfMethod.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
