/*
 * Describes a continent row: the scene named by continent, a required count that may not be
 * negative, a localized title and its Areas list, with Continent and LocaleTitle giving read-only
 * access.
 */
using System;
using System.Collections.Generic;
namespace PocketShooter {
    [Serializable]
    public class ContinentDefinition : Definition {
        [MustExistScene]
        protected string continent;
        [MustBeNonnegativeInt]
        protected int required;
        [MustNotBeNullOrEmptyString]
        protected string locale_title;

        public List<AreaDefinition> Areas;

        public ContinentDefinition() {}

        public string Continent { get { return continent; } }

        public string LocaleTitle { get { return locale_title; } }
    }
}
