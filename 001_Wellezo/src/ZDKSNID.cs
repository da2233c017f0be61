// The social network ids that the social code names ZDKSNID are the ids of Wellezo.Core.Util.Snid:
// the same networks and numbers under the SDK's older name.
global using ZDKSNID = Wellezo.Core.Util.Snid;
