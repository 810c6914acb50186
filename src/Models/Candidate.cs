/*
 * Plain data holders with no logic: a candidate profile that extends BasicCandidate with contact,
 * background, social links and issues, a per-candidate vote result, and a message paired with an
 * integer code.
 */
using System;
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Models
{
    public class Candidate : BasicCandidate
    {
        public String Email { get; set; }

        public String Occupation { get; set; }
        public String MaritalStatus { get; set; }
        public String Education { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a birthdate that was never set reads as DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime Birthdate { get; set; }

        public String Gender { get; set; }
        public String Hobbies { get; set; }

        public String Cv { get; set; }
        public String JobDescription { get; set; }
        public IEnumerable<KeyIssue> KeyIssues { get; set; }

        public String Url { get; set; }
        public String Website { get; set; }
        public String Video { get; set; }
        public String Blog { get; set; }
        public String Facebook { get; set; }
        public String Twitter { get; set; }
        public String Instagram { get; set; }

        /// <summary>
        /// Three fixed title and text pairs sit beside the KeyIssues collection, and nothing here
        /// keeps the two forms in step, so each is filled on its own.
        /// </summary>
        public String FirstIssueTitle { get; set; }
        public String FirstIssue { get; set; }

        public String SecondIssueTitle { get; set; }
        public String SecondIssue { get; set; }

        public String ThirdIssueTitle { get; set; }
        public String ThirdIssue { get; set; }

        public IEnumerable<Answer> Answers { get; set; }
    }

    public class CandidateResult
    {
        public int AltingetId { get; set; }

        public int PreviousVotes { get; set; }

        public int Votes { get; set; }

        public double Share { get; set; }

        public bool IsElected { get; set; }

        public bool IsElectedConfirmed { get; set; }
    }

    public class Comment
    {
        public String Message { get; set; }
        public int Code { get; set; }
    }
}
