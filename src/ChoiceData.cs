/*
 * Serializable data holders for sudden events. ChoiceClass describes one event with its
 * conditions, prompt and answers, ResultClass holds one outcome, and the two list classes wrap a
 * list in an object so a whole set serializes as one root.
 */
using System;
using System.Collections.Generic;
/////////돌발이벤트 CSV 파싱 CLASS 삽입
[Serializable]
public class ChoiceClass
{
    public string id;
    public bool isLinkedObject; // 연결 On/Off
    public bool isRepeat;        // 반복 가능여부
    public string week;
    public string startTime;
    public string endTime;
    public string place;
    public string needResult; // 대사에 필요한지

    public string text;
    public string playerState;
    //답변유무
    public bool[] answerHasRequire;
    public string[] answerRequiredValue;
    public string[] answerText;
    public string[] result;    // 결과값들
        
}
[Serializable]
public class ResultClass
{
    public string id;
    public string text;
    public string resultReward;
}
[Serializable]
public class ResultList
{
    public List<ResultClass> list;
}

[Serializable]
public class ChoiceList
{
    public List<ChoiceClass> list;
}
