/*
 * Plain data classes for people, training attempts and rows shown on screen. Person,
 * PersonTraining and PersonTrainingAttempt carry SQLite keys that are filled in on insert.
 * PersonTraining also marks some members with JsonIgnore. The remaining classes have no storage or
 * JSON attributes and are only carried in memory or filled from other data, such as the score
 * board rows built by TrainingScoreBoardActivity.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace com.ralrira.calrarex.manager
{
    /// <summary>
    /// Has no SQLite or JSON attributes, unlike Person below, so nothing here marks it as a local
    /// table.
    /// </summary>
    public class PersonModel
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string DeviceId { get; set; }
        public string TokenId { get; set; }
        public string ActivationCode { get; set; }
        public DateTime DateCreated { get; set; }
        public bool Welcome { get; set; }
        public int NotificationStage { get; set; }
        public int Source { get; set; }
        public int PaidVersion { get; set; }
    }

    public class Person
    {
        /// <summary>
        /// AutoIncrement makes SQLite assign Id when a row is inserted. PersonId is a separate,
        /// ordinary column that is not tied to that key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int PersonId { get; set; }
        public string FirstName { get; set; }
        public string Email { get; set; }
        public string LastName { get; set; }
        public string Mobile { get; set; }
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public bool Activated { get; set; }
    }

    public class PersonTrainingDTO
    {
        public int Id { get; set; }
        public int TrainingId { get; set; }
        public int PersonId { get; set; }
        public int AttemptNumber { get; set; }
        public decimal Score { get; set; }
        public int TotalQuestion { get; set; }
        public int Correct { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class PersonTraining
    {
        /// <summary>
        /// Id, TokenId and Completed carry JsonIgnore, so Newtonsoft.Json leaves them out when it
        /// serializes a PersonTraining, while the SQLite table still stores them.
        /// </summary>
        [PrimaryKey, AutoIncrement, Newtonsoft.Json.JsonIgnore]
        public int Id { get; set; }
        public int TrainingId { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Guid TokenId { get; set; }
        public int AttemptNumber { get; set; }
        /// <summary>
        /// TrainingScoreBoardActivity takes the highest Score among rows that share a TrainingId as
        /// that training's best, and counts those rows as its attempts.
        /// </summary>
        public decimal Score { get; set; }
        public int TotalQuestion { get; set; }
        public int Correct { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool Completed { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class PersonTrainingAttempt
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// PersonTrainingId and QuestionnaireId are plain int columns with no attribute linking
        /// them to other tables, so the code that inserts rows must keep them consistent.
        /// </summary>
        public int PersonTrainingId { get; set; }
        public int QuestionnaireId { get; set; }
        public int QuestionnaireAnswerOptionId { get; set; }
        public bool Correct { get; set; }
    }

    public class TrainingModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int QuestionCount { get; set; }
        public bool Free { get; set; }
        public int Attempt { get; set; }
    }

    public class ImageUploadModel
    {
        public byte[] ImageFile { get; set; }
        public string FileName { get; set; }
    }

    public class TrainingAttemptModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int QuestionCount { get; set; }
        public int CorrectAnswer { get; set; }
        public decimal Score { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class TrainingAttemptAnswerModel
    {
        public int Id { get; set; }
        public string QuestionNumber { get; set; }
        public string Question { get; set; }
        public string QuestionImage { get; set; }
        public string MyAnswer { get; set; }
        public string CorrectAnswer { get; set; }
        public bool Correct { get; set; }
    }

    internal class PostDataResult
    {
        public string Message { get; set; }
        public bool Success { get; set; }
    }

    /// <summary>
    /// One row per Training on the score board. Score is the best PersonTraining score, or zero,
    /// and Attempt is the number of matching rows. For example, scores of 60 and 80 give Score 80
    /// and Attempt 2.
    /// </summary>
    public class TrainingScoreBoardModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int Attempt { get; set; }
        public decimal Score { get; set; }
    }
}
