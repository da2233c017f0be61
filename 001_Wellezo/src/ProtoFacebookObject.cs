using System;
using ProtoBuf;


/// <summary>
/// Contains data about a Facebook Open Graph Object
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(223, typeof(ProtoData))]
public class ProtoFacebookObject : ProtoData
{
    /// <summary>
    /// Open Graph object data used for social sharing posts.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    public string action { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public string objtype { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public string image { get; set; }
}
