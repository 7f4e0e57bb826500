using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class JSONDictTests
    {
        enum Store { Stub, Apple, Google }

        [Fact]
        public void ValuesConvertToTheTypesTheGameStateReads()
        {
            JSONDict json = JSONDict.Parse(
                "{\"gen\": 12, \"cheater\": true, \"price\": 1.5, \"store\": 2, \"utc\": null, \"level\": 3," +
                " \"stories\": [\"intro\", \"outro\"], \"meta\": {\"password\": \"pw\"}}");

            Assert.Equal(12L, json.Get<long>("gen"));
            Assert.Equal(3, json.Get<int>("level"));
            Assert.True(json.Get<bool>("cheater"));
            Assert.Equal(1.5f, json.Get<float>("price"));
            Assert.Equal(Store.Google, json.Get<Store>("store"));
            Assert.Null(json.Get<int?>("utc"));
            Assert.Equal(3, json.Get<int?>("level"));
            Assert.Equal(new List<string> { "intro", "outro" }, json.Get<List<string>>("stories"));
            Assert.Equal("pw", json.Get<string>("meta", "password"));
        }

        [Fact]
        public void MissingKeysGiveDefaultsAndBadTextGivesNull()
        {
            JSONDict json = JSONDict.Wrap(new Dictionary<string, object> { { "meta", new Dictionary<string, object>() } });

            Assert.Equal(0L, json.Get<long>("gen"));
            Assert.Null(json.Get<string>("meta", "password"));
            Assert.Null(json.Get<string>("gen", "password"));
            Assert.Null(JSONDict.Parse("{not json"));
        }
    }
}
