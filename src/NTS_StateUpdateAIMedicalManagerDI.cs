/*
 * Value struct with an allied-medicate flag plus arrays of NTS_StateUpdateAIMedicalManagerDIInfo
 * and NTS_StateUpdateAIMedicalDoctorInfo entries; both arrays are null by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateAIMedicalManagerDI
{
    public Boolean IsAllowedMedicateAllied;
    public NTS_StateUpdateAIMedicalManagerDIInfo[] NTS_StateUpdateAIMedicalManagerDIInfos;

    public NTS_StateUpdateAIMedicalDoctorInfo[] NTS_StateUpdateAIMedicalDoctorInfos;
}
