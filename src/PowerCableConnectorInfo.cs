/*
 * Serializable struct with a mid rotation type, a mid type and six connector-type fields suffixed
 * F, R, B, L, U and D. Each of the six holds a BuildComponentPowerCable.PC_CONNECTOR_TYPE value.
 */
using UnityEngine;
using System;

[Serializable]
public struct PowerCableConnectorInfo
{
    public BuildComponentBase.ROATATION_TYPE MidRotationType;
    public BuildComponentPowerCable.PC_MID_TYPE MidType;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeF;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeR;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeB;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeL;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeU;
    public BuildComponentPowerCable.PC_CONNECTOR_TYPE ConnectorTypeD;
}
