/*
 * Wraps an array of NTS_NTProgressControllerSync values; a default-constructed value leaves the
 * array null.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public struct NTS_NTProgressControllerMultiSync
{
    public NTS_NTProgressControllerSync[] NTS_NTProgressControllerSync;
}
