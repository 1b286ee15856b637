using System;
using UnityEngine.Networking;

/// <summary>
/// Sends a large payload (the save file of a loaded world) in packages and puts it together on the
/// other side. The sender announces the size with CreateHead, keeps the bytes with SetUpSender and
/// sends package by package with SendData; the receiver sets up from the head, takes packages in
/// any order with ReceiveData and is done when all have arrived.
/// </summary>
public class NTLargeDataController
{
    /// <summary>
    /// Bytes in one package.
    /// </summary>
    public const int PACKAGE_SIZE = 16 * 1024;

    /// <summary>
    /// Channel the packages go over (the one for large messages, as avatars).
    /// </summary>
    public const int CHANNEL_LARGE_DATA = 3;

    /// <summary>
    /// Sender: the payload. Receiver: the payload as far as received.
    /// </summary>
    public byte[] Data { get; private set; }

    public int PackageCount { get; private set; }
    public int PackagesReceived { get; private set; }

    private bool[] packagesReceivedFlags = new bool[0];
    private bool isReceiverSetUp;

    /// <summary>
    /// The head announcing a payload of totalSize bytes.
    /// </summary>
    public NTS_LargeDataHead CreateHead(int totalSize)
    {
        return new NTS_LargeDataHead { TotalSize = totalSize };
    }

    private static int GetPackageCount(int totalSize)
    {
        return totalSize <= 0 ? 0 : (totalSize + PACKAGE_SIZE - 1) / PACKAGE_SIZE;
    }

    #region Sender

    public void SetUpSender(byte[] data)
    {
        Data = data ?? new byte[0];
        PackageCount = GetPackageCount(Data.Length);
        PackagesReceived = 0;
        isReceiverSetUp = false;
    }

    public bool IsPackageToSend(int index)
    {
        return Data != null && index >= 0 && index < PackageCount;
    }

    /// <summary>
    /// Sends package index to the player at networkConnection; nothing if there is no such package.
    /// </summary>
    public void SendData(int index, NetworkConnection networkConnection)
    {
        if (!IsPackageToSend(index))
        {
            return;
        }
        int start = index * PACKAGE_SIZE;
        int length = Math.Min(PACKAGE_SIZE, Data.Length - start);
        byte[] package = new byte[length];
        Array.Copy(Data, start, package, 0, length);
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToClient(networkConnection, new NTMS_LargeDataData
        {
            NTS_LargeDataData = new NTS_LargeDataData { Index = index, Data = package },
        }, CHANNEL_LARGE_DATA);
    }

    /// <summary>
    /// Share of the payload sent once the packages before index are out, 0..1.
    /// </summary>
    public float GetSendFactor(int index)
    {
        if (PackageCount == 0)
        {
            return 1f;
        }
        return Math.Min(1f, Math.Max(0f, index / (float)PackageCount));
    }

    #endregion Sender

    #region Receiver

    /// <summary>
    /// Prepares to receive the payload the head announces.
    /// </summary>
    public void SetUpReceiver(NTS_LargeDataHead head)
    {
        int totalSize = Math.Max(0, head.TotalSize);
        Data = new byte[totalSize];
        PackageCount = GetPackageCount(totalSize);
        PackagesReceived = 0;
        packagesReceivedFlags = new bool[PackageCount];
        isReceiverSetUp = true;
    }

    /// <summary>
    /// Puts a package in its place; a package received twice counts once.
    /// </summary>
    public void ReceiveData(NTS_LargeDataData nts)
    {
        if (!isReceiverSetUp || nts.Data == null || nts.Index < 0 || nts.Index >= PackageCount)
        {
            Log.Writeln(Log.NTERR, "NTLargeDataController: unexpected package " + nts.Index + " of " + PackageCount);
            return;
        }
        if (packagesReceivedFlags[nts.Index])
        {
            return;
        }
        int start = nts.Index * PACKAGE_SIZE;
        int length = Math.Min(nts.Data.Length, Data.Length - start);
        Array.Copy(nts.Data, 0, Data, start, length);
        packagesReceivedFlags[nts.Index] = true;
        PackagesReceived++;
    }

    /// <summary>
    /// True when packages are still missing, so the receiver asks for the next one.
    /// </summary>
    public bool IsWaitingForRecievePackage()
    {
        return isReceiverSetUp && PackagesReceived < PackageCount;
    }

    /// <summary>
    /// Receiver: every package has arrived.
    /// </summary>
    public bool IsDone()
    {
        return isReceiverSetUp && PackagesReceived >= PackageCount;
    }

    public float GetReceivedFactor()
    {
        if (PackageCount == 0)
        {
            return isReceiverSetUp ? 1f : 0f;
        }
        return PackagesReceived / (float)PackageCount;
    }

    #endregion Receiver

    public void ResetToNull()
    {
        Data = null;
        PackageCount = 0;
        PackagesReceived = 0;
        packagesReceivedFlags = new bool[0];
        isReceiverSetUp = false;
    }
}
