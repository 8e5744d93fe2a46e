/*
 * Reads a polymorphic group object from JSON. Its "type" field decides whether the "tiles" array
 * becomes SupportArticle items or the "categories" array becomes SupportCategory items. Either way
 * the items are stored as a list of object in GroupDTO.Values, with the matching GroupType.
 * Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Clients.Converters
{
    public class GroupDTOConverter : JsonConverter
    {
        private readonly string TAG = typeof(GroupDTOConverter).Name;
        private const string GroupTypeField = "type";
        private const string ArticleGroupType = "Tiles";
        private const string CategoryGroupType = "TaxonomyTree";
        private const string ArticlesField = "tiles";
        private const string CategoriesField = "categories";

        /// <summary>
        /// CanWrite false makes Json.NET fall back to default serialization when writing, so the
        /// serializer does not call WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Applies to GroupDTO and any type assignable to it.
            return typeof(GroupDTO).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            GroupDTO groupDto = new GroupDTO();

            JObject info = JObject.Load(reader);
            // The type match is exact and case-sensitive; a missing "type" field gives null and
            // lands in the warning branch.
            if (string.Equals(info.Value<string>(GroupTypeField), ArticleGroupType))
            {
                // The serializer passed in is reused, so its settings and converters apply to each
                // item.
                IList<SupportArticle> articles = info[ArticlesField].ToObject<IList<SupportArticle>>(serializer);
                groupDto.Type = GroupType.Article;
                groupDto.Values = articles.Cast<object>().ToList();
            }
            else if (string.Equals(info.Value<string>(GroupTypeField), CategoryGroupType))
            {
                IList<SupportCategory> categories = info[CategoriesField].ToObject<IList<SupportCategory>>(serializer);;
                groupDto.Type = GroupType.Category;
                groupDto.Values = categories.Cast<object>().ToList();
            }
            else
            {
                // Unknown types still return a GroupDTO, with Type and Values left at GroupDTO's
                // own defaults, so the surrounding list keeps deserializing.
                Logger.Warn(TAG, string.Format("unknow group type: {0}, skipping", info.Value<string>(GroupTypeField)));
            }
            return groupDto;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
