// Stand-in for Thrift's TDataMemberAttribute (the Thrift serializer): marks a field with its field number; nothing reads it here.
using System;

namespace Thrift.Protocol
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TDataMemberAttribute : Attribute
    {
        public int Order { get; private set; }

        public TDataMemberAttribute(int order)
        {
            Order = order;
        }
    }
}
