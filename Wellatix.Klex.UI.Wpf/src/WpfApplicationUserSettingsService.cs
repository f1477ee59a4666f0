/*
 * Persists user preferences, web sign-in tokens and a cache of offline exhibitions, all in the
 * application's default settings object. Every method reads or writes that shared instance
 * directly, and each write ends with a save. Offline exhibitions are kept as one JSON array in a
 * single string setting. Adding an exhibition reads and deserializes the whole list, replaces or
 * appends the entry, and writes the serialized list back.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Client.KlexWeb;

namespace Wellatix.Klex.UI.Wpf
{
    internal class WpfApplicationUserSettingsService : IUserSettingsService, IAuthTokenStore, IOfflineExhibitionList
    {
        IUserSettings IUserSettingsService.Get()
        {
            return Properties.Settings.Default;
        }

        /// <summary>
        /// Writes the shared default settings instance, the same object Get hands out, after
        /// flagging three properties as modified.
        /// </summary>
        void IUserSettingsService.Save(IUserSettings changedSettings)
        {
            var settings = Properties.Settings.Default;
            // You have to assign the setting to itself to mark it as modified
            settings.PreviousOpenExhibitionDirectory = settings.PreviousOpenExhibitionDirectory;
            settings.MustOpenPreviousExhibition = settings.MustOpenPreviousExhibition;
            settings.IsSwissChampionVisible = settings.IsSwissChampionVisible;
            settings.Save();
        }

        void IAuthTokenStore.Clear()
        {
            var settings = Properties.Settings.Default;
            settings.KlexWebAccessToken = null;
            settings.KlexWebRefreshToken = null;
            settings.Save();
        }

        void IAuthTokenStore.Store(Tokens tokens)
        {
            var settings = Properties.Settings.Default;
            settings.KlexWebAccessToken = tokens.AccessToken;
            settings.KlexWebRefreshToken = tokens.RefreshToken;
            settings.Save();
        }

        Tokens? IAuthTokenStore.Get()
        {
            var settings = Properties.Settings.Default;
            // Returns null only when both tokens are blank; if just one is present, a Tokens value
            // is still returned with the other field as stored.
            if (string.IsNullOrWhiteSpace(settings.KlexWebAccessToken) && string.IsNullOrWhiteSpace(settings.KlexWebRefreshToken))
            {
                return null;
            }

            return new Tokens
            {
                AccessToken = settings.KlexWebAccessToken,
                RefreshToken = settings.KlexWebRefreshToken
            };
        }

        public void AddOfflineExhibition(IOfflineExhibition exhibition)
        {
            // Copies the fields into the local CacheExhibition type so the serialized JSON has the
            // same shape whatever type the caller passes in.
            var cacheExhibition = new CacheExhibition
            {
                City = exhibition.City,
                EndDate = exhibition.EndDate,
                ExhibitionDirectory = exhibition.ExhibitionDirectory,
                ExhibitionId = exhibition.ExhibitionId,
                ExhibitionName = exhibition.ExhibitionName,
                StartDate = exhibition.StartDate
            };
            var cachedExhibitions = DeserializeOfflineExhibitions().ToList();
            // Entries are keyed by ExhibitionId. An existing entry keeps its position and is
            // overwritten, and a new one is appended at the end, so adding the same id twice
            // leaves a single entry.
            var index = cachedExhibitions.FindIndex(e => e.ExhibitionId == exhibition.ExhibitionId);
            if (index == -1)
            {
                cachedExhibitions.Add(cacheExhibition);
            }
            else
            {
                cachedExhibitions[index] = cacheExhibition;
            }
            var cachedExhibitionsJson = JsonConvert.SerializeObject(cachedExhibitions);

            var settings = Properties.Settings.Default;
            settings.CachedExhibitions = cachedExhibitionsJson;
            settings.Save();
        }

        public IEnumerable<T> GetOfflineExhibitions<T>(Func<IOfflineExhibition, T> createExhibition)
        {
            // The cached list is read as soon as this is called, but createExhibition only runs as
            // the result is enumerated.
            return DeserializeOfflineExhibitions().Select(createExhibition);
        }

        private IEnumerable<CacheExhibition> DeserializeOfflineExhibitions()
        {
            var cachedExhibitionsJson = Properties.Settings.Default.CachedExhibitions;
            // An empty or whitespace setting yields an empty sequence instead of being parsed.
            if (!string.IsNullOrWhiteSpace(cachedExhibitionsJson))
            {
                return JsonConvert.DeserializeObject<List<CacheExhibition>>(cachedExhibitionsJson);
            }
            return Enumerable.Empty<CacheExhibition>();
        }

        /// <summary>
        /// Its public setters let Json.NET fill instances when the cached list is deserialized.
        /// </summary>
        public class CacheExhibition : IOfflineExhibition
        {
            public Guid ExhibitionId { get; set; }
            public string ExhibitionName { get; set; }
            public string City { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string ExhibitionDirectory { get; set; }
        }
    }
}
