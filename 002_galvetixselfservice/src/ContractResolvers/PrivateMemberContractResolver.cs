/*
 * Makes Json.NET read and write every instance property and field of a type, public or not, by
 * building a JsonProperty for each member found through reflection. SignHelperService uses it to
 * fill SelfServiceData from the ResultData JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json;

namespace galvetix.selfservice.ContractResolvers
{
    public class PrivateMemberContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var props = type
                .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Select(p => base.CreateProperty(p, memberSerialization))
                .Union(type
                            .GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                            .Select(f => base.CreateProperty(f, memberSerialization))
                 )
                .ToList();

            // Both flags are forced on so that members with private setters, or no setter at all,
            // are still filled during deserialization.
            props.ForEach(p => { p.Writable = true; p.Readable = true; });
            return props;
        }
    }
}
