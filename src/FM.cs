/*
 * Fetches financial project data from a web service and maps the JSON reply onto typed classes
 * with Json.NET. CreateJsonString splits a financial project number into its parts to build the
 * request body. The body is sent to the URL with the verb and content type kept in the project
 * resources, authenticated with the current user's credentials. The reply's top-level d object
 * becomes Data, which holds a list of Location entries. Callers can get the result in memory, save
 * it as a JSON file, or reload a saved file with GetFMDataFromJsonFile.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace CreateProjectCore
{
    /// <summary>
    /// Wraps the service reply, whose payload sits under a top-level property named d.
    /// </summary>
    public class FMProjectProperties
    {
        [JsonProperty("d")]
        public Data Data { get; set; }

    }

    public class Data
    {
        /// <summary>
        /// Keeps the __type value from the payload as a plain string; Json.NET does not use it to
        /// pick a type here.
        /// </summary>
        [JsonProperty("__type")]
        public string Type { get; set; }

        [JsonProperty("Item")]
        public string Item { get; set; }

        [JsonProperty("ItemSegment")]
        public string ItemSegment { get; set; }

        [JsonProperty("PhaseGroup")]
        public string PhaseGroup { get; set; }

        [JsonProperty("PhaseType")]
        public string PhaseType { get; set; }

        [JsonProperty("FinancialProjectSequence")]
        public string FinancialProjectSequence { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("WorkMix")]
        public string WorkMix { get; set; }

        [JsonProperty("GeoDistrict")]
        public string GeoDistrict { get; set; }

        [JsonProperty("Contracts")]
        public List<string> Contracts { get; set; }

        [JsonProperty("FederalAidNumber")]
        public string FederalAidNumber { get; set; }

        [JsonProperty("Locations")]
        public List<Location> Locations { get; set; }

        [JsonProperty("Bridges")]
        public List<string> Bridges { get; set; }
    }

    public class Location
    {
        [JsonProperty("County")]
        public string County { get; set; }

        [JsonProperty("SectionId")]
        public string SectionId { get; set; }

        [JsonProperty("SubsectionId")]
        public string SubsectionId { get; set; }

        [JsonProperty("SectionDescription")]
        public string SectionDescription { get; set; }

        /// <summary>
        /// Mileposts are read as numbers, so a non-numeric JSON value in either milepost makes
        /// deserialization throw.
        /// </summary>
        [JsonProperty("BeginningMilepost")]
        public double BeginningMilepost { get; set; }

        [JsonProperty("EndingMilepost")]
        public double EndingMilepost { get; set; }

        [JsonProperty("RoadwayId")]
        public string RoadwayId { get; set; }

        [JsonProperty("BridgeNumber")]
        public string BridgeNumber { get; set; }

        [JsonProperty("LocationType")]
        public string LocationType { get; set; }

        [JsonProperty("LocationDistrict")]
        public string LocationDistrict { get; set; }
    }

    public class FM
    {
        /// <summary>
        /// Reads the whole file and deserializes it; a missing file throws from StreamReader, and
        /// the initial empty object is replaced by whatever JsonConvert returns.
        /// </summary>
        public static FMProjectProperties GetFMDataFromJsonFile(string filePath)
        {
            FMProjectProperties FMProperties = new FMProjectProperties();

            using (StreamReader r = new StreamReader(filePath))
            {
                string json = r.ReadToEnd();
                FMProperties = JsonConvert.DeserializeObject<FMProjectProperties>(json);
            }

            return FMProperties;
        }

        public static bool WriteFMDataToJsonFile(string financialProjectNumber, string outputFilePath)
        {
            // Throws before any network call if the number is shorter than eleven characters; see
            // CreateJsonString.
            string postData = CreateJsonString(financialProjectNumber);

            FMProjectProperties FMProperties = new FMProjectProperties();

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] encodedMessage = encoding.GetBytes(postData);
            string fpnServiceLocation = Properties.Resources.ServiceLocation;

            // Create the request
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fpnServiceLocation);
            request.Method = Properties.Resources.ServiceVerb;

            // Use the current user in case an NTLM Authentication challenge is made/
            request.Credentials = CredentialCache.DefaultCredentials;

            // ContentLength comes from the encoded byte count, not the string length, and must be
            // set before the request stream is opened.
            request.ContentLength = encodedMessage.Length;
            request.ContentType = Properties.Resources.ServiceContentType;

            //write the request
            using (var stream = request.GetRequestStream())
            {
                stream.Write(encodedMessage, 0, encodedMessage.Length);
            }

            // Get the response.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                // GetResponse throws a WebException for HTTP error statuses, so those reach the
                // caller rather than being handled here.
                Stream dataStream = response.GetResponseStream();

                if (dataStream != null)
                {
                    using (var sr = new StreamReader(dataStream, Encoding.UTF8))
                    {
                        string responseJson = sr.ReadToEnd();
                        FMProperties = JsonConvert.DeserializeObject<FMProjectProperties>(responseJson);
                    }

                    // The file is written only when a response stream exists, and File.CreateText
                    // overwrites any existing file. The saved JSON uses the names from the
                    // JsonProperty attributes, so GetFMDataFromJsonFile can read it back.
                    using (StreamWriter file = File.CreateText(outputFilePath))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Serialize(file, FMProperties);
                    }
                }
            }

            // Reaching this line means neither the request nor the write threw.
            return true;
        }

        /// <summary>
        /// Sends the same request as WriteFMDataToJsonFile but returns the parsed result instead of
        /// saving it; without a response stream, the empty object created below is returned.
        /// </summary>
        public static FMProjectProperties GetFMDataByFinancialProjectNumber(string financialProjectNumber)
        {
            string postData = CreateJsonString(financialProjectNumber);

            FMProjectProperties FMProperties = new FMProjectProperties();

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] encodedMessage = encoding.GetBytes(postData);
            string fpnServiceLocation = Properties.Resources.ServiceLocation;

            // Create the request
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fpnServiceLocation);
            request.Method = Properties.Resources.ServiceVerb;

            request.Credentials = CredentialCache.DefaultCredentials;

            request.ContentLength = encodedMessage.Length;
            request.ContentType = Properties.Resources.ServiceContentType;

            using (var stream = request.GetRequestStream())
            {
                stream.Write(encodedMessage, 0, encodedMessage.Length);
            }

            // Get the response.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Stream dataStream = response.GetResponseStream();

                if (dataStream != null)
                {
                    using (var sr = new StreamReader(dataStream, Encoding.UTF8))
                    {
                        string responseJson = sr.ReadToEnd();
                        FMProperties = JsonConvert.DeserializeObject<FMProjectProperties>(responseJson);
                    }
                }
            }

            return FMProperties;
        }

        /// <summary>
        /// Builds the request body by slicing fixed positions from the number, which must be at
        /// least eleven characters or Substring throws ArgumentOutOfRangeException; characters past
        /// the eleventh are ignored. For example, 12345678901 gives item 123456, segment 7, group
        /// 8, type 9 and seq 01.
        /// </summary>
        private static string CreateJsonString(string financialProjectNumber)
        {
            string item = financialProjectNumber.Substring(0, 6);
            string segment = financialProjectNumber.Substring(6, 1);
            string group = financialProjectNumber.Substring(7, 1);
            string type = financialProjectNumber.Substring(8, 1);
            string seq = financialProjectNumber.Substring(9, 2);

            // The parts are concatenated as-is, with no escaping, as quoted key and value pairs.
            string postData = "\"item\": \"" + item + "\", \"segment\": \"" + segment + "\", \"group\": \"" + group + "\", \"type\": \"" + type + "\", \"seq\": \"" + seq + "\"";
            // Wrapping the pairs in braces makes a JSON object; for the example the result is
            // {"item": "123456", "segment": "7", "group": "8", "type": "9", "seq": "01"}.
            postData = postData.Insert(0, "{");
            postData = postData.Insert(postData.Length, "}");

            return postData;
        }
    }
}
