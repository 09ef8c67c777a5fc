// Stand-in for Photon PUN, the game's networking library: the details an RPC arrives with.
namespace Photon.Pun
{
    /// <summary>Who sent the RPC: here, only whether the sender is the master client.</summary>
    public struct PhotonMessageInfo
    {
        public bool SenderIsMasterClient;
    }
}
