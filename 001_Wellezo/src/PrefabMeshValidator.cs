/*
 * Mesh validator attribute, applied with allowed material names plus a vertex limit, or with the
 * limit alone.
 */
using Lib.Core;
using UnityEngine;

public class PrefabMeshValidator : DataValidatorAttribute
{
    public PrefabMeshValidator(string[] allowedMaterials, int maxAllowedVerts) { }
    public PrefabMeshValidator(int maxAllowedVerts) { }
}
