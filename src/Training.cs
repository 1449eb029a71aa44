/*
 * Local SQLite tables for trainings, their questions, answer options and notification messages.
 * Training, Questionnaire and QuestionnaireAnswerOption have primary keys without AutoIncrement,
 * so the caller must set Id. NotificationMessage gets its Id from SQLite, and that Id is left out
 * of JSON.
 */
using System;
using SQLite;

namespace com.ralrira.calrarex.manager
{
    public class Training
    {
        [PrimaryKey, Unique]
        public int Id { get; set; }
        public string Title { get; set; }
        public decimal PassRate { get; set; }
        public DateTime DateCreated { get; set; }
        public bool Free { get; set; }
    }

    public class NotificationMessage
    {
        [PrimaryKey, AutoIncrement, Newtonsoft.Json.JsonIgnore]
        public int Id { get; set; }
        public string Action { get; set; }
        public string Message { get; set; }
        public DateTime Date { get; set; }
    }

    public class Questionnaire
    {
        [PrimaryKey, Unique]
        public int Id { get; set; }
        public int TrainingId { get; set; }
        public string QuestionNumber { get; set; }
        public string Question { get; set; }
        public string QuestionImage { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class QuestionnaireAnswerOption
    {
        [PrimaryKey, Unique]
        public int Id { get; set; }
        public int QuestionnaireId { get; set; }
        public string AnswerText { get; set; }
        /// <summary>
        /// Each option carries its own Correct flag, so nothing here limits a question to a single
        /// correct option.
        /// </summary>
        public bool Correct { get; set; }
    }
}
