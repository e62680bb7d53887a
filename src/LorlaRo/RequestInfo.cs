/*
 * Mutable data holder for one request: an integer Id plus string fields for date, type, status,
 * title, module and category, a list of answers, and the id, module id and title of the content it
 * refers to. Every property simply reads or writes its backing field, with no validation or
 * conversion.
 */
using System;
using System.Collections.Generic;

namespace LorlaRo
{
    public class RequestInfo
    {
        private int id;

        /// <summary>
        /// The date is kept as a string, and nothing here parses or checks its format.
        /// </summary>
        private string date;

        private string type;

        private string status;

        private string title;

        /// <summary>
        /// Holds whatever list reference is assigned. The class creates none, so ListAnswer stays
        /// null until a caller sets it.
        /// </summary>
        private List<AnswerRequest> listAnswer;

        private string contentModuleID ;

        private string contentId;

        private string contentTitle ;

        private string moduleTitle;

        private string categoryId;

        public RequestInfo()
        { }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string ModuleTitle
        {
            get { return moduleTitle; }

            set { moduleTitle = value; }
        }

        public string Date
        {
            get { return date; }

            set { date = value; }
        }

        public string Type
        {
            get { return type; }

            set { type = value; }
        }

        public string Status
        {
            get { return status; }

            set { status = value; }
        }

        public string Title
        {
            get { return title; }

            set { title = value; }
        }

        public List<AnswerRequest> ListAnswer
        {
            get { return listAnswer; }

            set { listAnswer = value; }
        }

        /// <summary>
        /// All content and category identifiers are strings, unlike the integer Id, so any numeric
        /// conversion is left to callers.
        /// </summary>
        public string ContentModuleID
        {
            get { return contentModuleID; }

            set { contentModuleID = value; }
        }
        
        public string ContentId
        {
            get { return contentId; }

            set { contentId = value; }
        }

        public string ContentTitle
        {
            get { return contentTitle; }

            set { contentTitle = value; }
        }

        public string CategoryID
        {
            get { return categoryId; }

            set { categoryId = value; }
        }
    }
}
