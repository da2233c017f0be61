/*
 * Defines an abstract, disposable analytics sampler that raises a separate event for each category
 * (language, level-up, first-time flow, tutorial, game and economy actions, notifications, frame
 * time, recorded events), each with its own event-args type. Subclasses supply the events,
 * disposal and the non-critical tracking flag.
 */
using System;

namespace Wellezo.Metrics.Analytics
{
  public abstract class AnalyticsSamplerBase : IDisposable
  {
    public abstract bool DefaultTrackNonCritical { get; set; }

    /// <summary>
    /// In this base implementation the getter and setter forward to DefaultTrackNonCritical, so
    /// both names read and write one value.
    /// </summary>
    [Obsolete("Use DefaultTrackNonCritical instead.")]
    public virtual bool DefaultTrackAll
    {
      get { return this.DefaultTrackNonCritical; }
      set { this.DefaultTrackNonCritical = value; }
    }

    public abstract event EventHandler<GameLanguageSamplerEventArgs> GameLanguage;

    public abstract event EventHandler<LevelUpSamplerEventArgs> LevelUp;

    public abstract event EventHandler<FtueCompletedSamplerEventArgs> FtueCompleted;

    public abstract event EventHandler<TutorialCompletedSamplerEventArgs> TutorialCompleted;

    public abstract event EventHandler<GameActionSamplerEventArgs> GameAction;

    public abstract event EventHandler<LocalNotificationSamplerEventArgs> LocalNotification;

    public abstract event EventHandler<PushNotificationSamplerEventArgs> PushNotification;

    public abstract event EventHandler<GameEconomyActionSamplerEventArgs> GameEconomyAction;

    public abstract event EventHandler<TrackFrameTimeSamplerEventArgs> TrackFrameTime;

    public abstract event EventHandler<RecordedEventSamplerEventArgs> RecordedEvent;

    public abstract void Dispose();
  }
}
