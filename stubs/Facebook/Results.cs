// Stand-in for the Facebook SDK for Unity's result types (Facebook.Unity.IResult and kin).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity
{
    public interface IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
        bool Cancelled { get; }
        string Error { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult { }

    public interface ILoginResult : IResult { }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    class Result : IGraphResult, ILoginResult, IAppRequestResult
    {
        public Result(IDictionary<string, object> dictionary)
        {
            ResultDictionary = dictionary;
            RawResult = JsonConvert.SerializeObject(dictionary);
        }

        public static Result Failed(string error)
        {
            return new Result(new Dictionary<string, object> { ["error"] = new Dictionary<string, object> { ["message"] = error } }) { Error = error };
        }

        public IDictionary<string, object> ResultDictionary { get; }
        /// <summary>
        /// Never true here, since nothing can be cancelled; SDK results report true when the player
        /// cancels a dialog.
        /// </summary>
        public bool Cancelled => false;
        public string Error { get; private set; }
        public string RawResult { get; }
        public IEnumerable<string> To { get; set; }
    }
}
