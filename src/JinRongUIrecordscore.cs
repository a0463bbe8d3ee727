/*
 * Holds quiz data parsed from text, together with static counters shared across scenes.
 * Question.InitQuestion splits text on commas into one entry per question and builds a
 * QuestionInfo from each. QuestionInfo splits an entry on '|' into a description, an answer and
 * three or four choices. Planrecord's Allplannum is advanced by scenario two.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question
{
    //选择的答案（字母）
    public string chooseAnswer;
    //当前答的是哪道题
    public int witchQuestion = -1;
    public float scores = 0;
    public List<QuestionInfo> QuestionInfoList = new List<QuestionInfo>();

    //测试次数
    public int testtime = 0;
    public List<int> mNumberList = new List<int>();


    /// <summary>
    /// Appends to QuestionInfoList without clearing it, so calling this twice duplicates the
    /// questions, and a comma inside a question's text splits that question in two. For example,
    /// "Q|A|x|y|z,Q2|B|x|y|z|w" yields two entries, with three and four choices.
    /// </summary>
    public void InitQuestion(string text)
    {
        //分割字符串
        string[] contents=text.Split(new char[] { ',' });
        for(int i=0,length=contents.Length;i<length;i++)
        {
            QuestionInfo ci = new QuestionInfo(contents[i].Trim());
            QuestionInfoList.Add(ci);
        }
    }
}

public class QuestionInfo
{
    //问题描述
    public string questionDescription;
    //正确答案
    public string questionAnswer;
    //选择题A
    public string questionChoosedA;
    //选择题B
    public string questionChoosedB;
    //选择题C   
    public string questionChoosedC;
    //选择题D
    public string questionChoosedD;

    public List<string> questionchooses;
    public float questionscores=0;

    public QuestionInfo(string content)
    {
        // Any field count other than 5 or 6 leaves every string null and questionchooses empty.
        string[] splits=content.Split(new char[] { '|' });
        questionchooses = new List<string>();
        // With five fields, questionChoosedD stays null and only three choices are listed.
        if (splits.Length == 5)
        {
            this.questionDescription = splits[0].Trim();
            this.questionAnswer = splits[1].Trim();
            this.questionChoosedA = splits[2].Trim();
            this.questionChoosedB = splits[3].Trim();
            this.questionChoosedC = splits[4].Trim();
            questionchooses.Add(questionChoosedA);
            questionchooses.Add(questionChoosedB);
            questionchooses.Add(questionChoosedC);
            
        }
        else if (splits.Length == 6)
        {
            this.questionDescription = splits[0].Trim();
            this.questionAnswer = splits[1].Trim();
            this.questionChoosedA = splits[2].Trim();
            this.questionChoosedB = splits[3].Trim();
            this.questionChoosedC = splits[4].Trim();
            this.questionChoosedD = splits[5].Trim();
            questionchooses.Add(questionChoosedA);
            questionchooses.Add(questionChoosedB);
            questionchooses.Add(questionChoosedC);
            questionchooses.Add(questionChoosedD);
        }
    }
}
public class Planrecord
{
    public static int specialistChoose;
    public static int Allphasenum;
    public static int Allplannum = 0;
    public static int truetopicnum = 0;
    public static int topicscroce = 0;
    public static string ilabID = "";
}
