/*
 * Carries experiment and variant UUID arrays; under [DataContract] only the two [DataMember]
 * properties serialize, under their camel-case names.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Models
{
    [DataContract]
    public class DynamicExperiencePayload
    {
        [DataMember(Name = "experimentUuids")]
        public string[] ExperimentUuids { get; set; }
        [DataMember(Name = "variantUuids")]
        public string[] VariantUuids { get; set; }
    }
}
