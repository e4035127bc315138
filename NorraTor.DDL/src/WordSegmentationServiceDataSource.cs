/*
 * Wraps a remote word-segmentation web service behind three public calls: a keyword lookup and
 * single- and multi-keyword segmentation. Each call builds a fresh service proxy with a two-minute
 * timeout and fills an auth header from the current account held by UserInfoHelper. It then calls
 * the service and hands the raw result to a private method that copies it into the program's own
 * entity types. The keyword lookup gets a zipped byte array, which CLFunction.UnzipResult unpacks
 * and which is cast to the service-side keyword list before mapping. Every method logs exceptions
 * through CLLog.Error and returns null instead of throwing, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Common;

namespace NorraTor.DDL
{
    // 分词服务

    class WordSegmentationServiceDataSource
    {
        /// <summary>
        /// 获得Keyword
        /// </summary>
        public List<BaiduSearchKeyword> GetKeywordsByModeOrderLimit(string[] words, int mode, int limit, int orderby)
        {
            // Any exception is logged below and becomes a null return instead of propagating,
            // including an empty words array failing at words[0] or a failed cast.
            try
            {
                Wordsegmentationservice.WordsegmentationWebservice wordService = new Wordsegmentationservice.WordsegmentationWebservice();
                // The proxy timeout is in milliseconds, so 120000 means each call may wait up to 2
                // minutes.
                wordService.Timeout = 120000;

                Wordsegmentationservice.AuthHeader authHeader = new Wordsegmentationservice.AuthHeader();
                // Credentials are read from the singleton's current account on every call, so
                // Account and its AuthHeader must be set first; otherwise the null access is
                // caught and the method returns null.
                authHeader.userName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                // 字符串转换成内容超长的对象，需要Zip压缩，这里对压缩后的内容解压
                // 统一使用这种方式：先做压缩，然后在客户端做解压
                byte[] ret = wordService.GetSolrZipKeywordsByModeOrderLimit(authHeader, words[0], mode, limit, orderby); //1 升序，2 降序  

                // A null payload from the service gives an empty list, so here null from this
                // method comes only from an exception.
                if (ret != null)
                {
                    // The unzipped object must really be a list of the service-side keyword type;
                    // any other payload makes the cast throw, and the catch turns that into a null
                    // return.
                    List<MongoDBWebService.BaiduSearchKeyword> retKwrdsOld = (List<MongoDBWebService.BaiduSearchKeyword>)CLFunction.UnzipResult(ret);

                    // The mapping method returns null if copying fails, so this return can also be
                    // null.
                    List<BaiduSearchKeyword> retKwrJqk = transBaiduSearchKeywordData(retKwrdsOld);
                    return retKwrJqk;
                }
                else
                {
                    return new List<BaiduSearchKeyword>();
                }                
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetKeywordsByModeOrderLimit()时发生错误！", ex);
            }
            // Reached only after an exception has been logged.
            return null;
        }

        /// <summary>
        /// 数据格式化
        /// </summary>
        private List<BaiduSearchKeyword> transBaiduSearchKeywordData(List<MongoDBWebService.BaiduSearchKeyword> listSEkr)
        {
            try
            {
                // A null input list gives this empty list back, not null.
                List<BaiduSearchKeyword> retListSEkr = new List<BaiduSearchKeyword>();
                if (listSEkr != null)
                {
                    BaiduSearchKeyword objSEkr = null;
                    // Copies each record field by field into a new entity, keeping the input order
                    // and count.
                    for (int i = 0; i < listSEkr.Count; i++)
                    {
                        objSEkr = new BaiduSearchKeyword();

                        objSEkr.Charge = listSEkr[i].charge;
                        objSEkr.Click = listSEkr[i].click;
                        objSEkr.DateLine = listSEkr[i].dateline;
                        objSEkr.EPV = listSEkr[i].epv;
                        objSEkr.Hour = listSEkr[i].hour;
                        objSEkr.IMP = listSEkr[i].imp;
                        objSEkr.PV = listSEkr[i].pv;
                        objSEkr.Query = listSEkr[i].query;
                        objSEkr.RawQuery = listSEkr[i].rawQuery;
                        objSEkr.Words = listSEkr[i].words;

                        retListSEkr.Add(objSEkr);
                    }
                }
                return retListSEkr;
            }
            catch (Exception ex)
            {
                CLLog.Error("执行transBaiduSearchKeywordData()时发生错误！", ex);
            }
            // Reached only if copying threw.
            return null;
        }


        /// <summary>
        /// 分词接口（按mode模式分词）
        /// </summary>
        public AGSegmention[] GetTokenizedWordByMode(string keyword, int mode, bool singelword, string[] wordtype)
        {
            try
            {
                // Same proxy, timeout and credential setup as the keyword lookup, repeated for
                // each call.
                Wordsegmentationservice.WordsegmentationWebservice wordService = new Wordsegmentationservice.WordsegmentationWebservice();
                wordService.Timeout = 120000;

                Wordsegmentationservice.AuthHeader authHeader = new Wordsegmentationservice.AuthHeader();
                authHeader.userName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;

                // keyword, mode, singelword and wordtype are passed to the service unchanged, and
                // the service decides what they mean.
                Wordsegmentationservice.Segmention[] retTokenizWord = wordService.GetTokenizedWordByMode(authHeader, keyword, mode, singelword, wordtype);
                // A null service result stays null after conversion, so a null here can mean
                // either no result or an error.
                return transTokenizedWordByModeData(retTokenizWord);
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetTokenizedWordByMode()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 数据格式化
        /// </summary>
        private AGSegmention[] transTokenizedWordByModeData(Wordsegmentationservice.Segmention[] tokenizedWordList)
        {
            try
            {
                // Unlike the keyword mapping, a null input gives null rather than an empty array.
                if (tokenizedWordList != null)
                {
                    // The output keeps the input length and order; for example, 3 segments give an
                    // array of 3.
                    AGSegmention[] retTokenizWord = new AGSegmention[tokenizedWordList.Length];
                    // A null element makes the field access throw, and the catch then turns the
                    // whole result into null.
                    for (int i = 0; i < tokenizedWordList.Length; i++)
                    {
                        AGSegmention temp = new AGSegmention();
                        temp.KeyWord = tokenizedWordList[i].keyword;
                        temp.WordType = tokenizedWordList[i].wordtype;

                        retTokenizWord[i] = temp;
                    }
                    return retTokenizWord;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行transTokenizedWordByModeData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 分词接口（按mode模式分词，多词组合）
        /// </summary>
        public AGSegmention[][] GetTokenizedWordsByMode(string[] keyword, int mode, bool singelword, string[] wordtype)
        {
            try
            {
                Wordsegmentationservice.WordsegmentationWebservice wordService = new Wordsegmentationservice.WordsegmentationWebservice();
                wordService.Timeout = 120000;

                Wordsegmentationservice.AuthHeader authHeader = new Wordsegmentationservice.AuthHeader();
                authHeader.userName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;

                // The jagged result is converted row by row; a null result passes through as null.
                Wordsegmentationservice.Segmention[][] retTokenizWords = wordService.GetTokenizedWordsByMode(authHeader, keyword, mode, singelword, wordtype);
                return transTokenizedWordsByModeData(retTokenizWords);
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetTokenizedWordsByMode()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 数据格式化
        /// </summary>
        private AGSegmention[][] transTokenizedWordsByModeData(Wordsegmentationservice.Segmention[][] tokenizedWordsList)
        {
            try
            {
                if (tokenizedWordsList != null)
                {
                    // The outer array matches the input length. Null rows stay null rather than
                    // being skipped, so indices line up: input rows of 2 items, null, 1 item give
                    // output rows of 2 items, null, 1 item.
                    AGSegmention[][] retTokenizWord = new AGSegmention[tokenizedWordsList.Length][];
                    for (int i = 0; i < tokenizedWordsList.Length; i++)
                    {
                        if (tokenizedWordsList[i] != null)
                        {
                            AGSegmention[] temp = new AGSegmention[tokenizedWordsList[i].Length];
                            // A null element inside a row throws here, and the whole result
                            // becomes null through the catch.
                            for (int j = 0; j < tokenizedWordsList[i].Length; j++)
                            {
                                AGSegmention agSegmention = new AGSegmention();
                                agSegmention.KeyWord = tokenizedWordsList[i][j].keyword;
                                agSegmention.WordType = tokenizedWordsList[i][j].wordtype;

                                temp[j] = agSegmention;
                            }

                            retTokenizWord[i] = temp;
                        }
                    }
                    return retTokenizWord;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行transTokenizedWordsByModeData()时发生错误！", ex);
            }
            // Reached when the input is null or conversion threw.
            return null;
        }
    }
}
