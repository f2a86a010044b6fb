/*
 * Newtonsoft.Json contract resolver that suppresses serialization of properties whose JSON names
 * appear in a given list. The constructor stores the names, and CreateProperty switches off
 * ShouldSerialize for each match while the contract is built.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welralio.classes.Banco
{
    public class IgnorePropertiesResolver : DefaultContractResolver
    {
        private readonly HashSet<string> ignoreProps;
        public IgnorePropertiesResolver(IEnumerable<string> propNamesToIgnore)
        {
            // Duplicate names collapse into one entry; a null sequence throws.
            this.ignoreProps = new HashSet<string>(propNamesToIgnore);
        }
        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(
            System.Reflection.MemberInfo member,
            Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Matching uses the resolved JSON name with case-sensitive comparison. It applies to
            // every type serialized with this resolver and leaves deserialization unaffected.
            if (this.ignoreProps.Contains(property.PropertyName))
            {
                property.ShouldSerialize = _ => false;
            }
            return property;
        }
    }
}
