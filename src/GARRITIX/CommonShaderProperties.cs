/*
 * Serializable enum of six shader property names, followed by Other, numbered six.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace GARRITIX {
	[System.Serializable]
	public enum CommonShaderProperties {
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	}
}
