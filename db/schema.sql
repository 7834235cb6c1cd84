-- Schema and seed rows of the office site's database, in SQL Server's own dialect.
-- Loaded into the SQL Server stand-in (stubs/SqlServer) by the start script and by the tests.
-- Positional INSERTs in the code rely on the column order of Logininfo, WorkLog, Calendar,
-- Email, SendMail, Draft, grouping, addresslist and News.

CREATE TABLE Employee (
    Employeeid int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50) NOT NULL,
    password nvarchar(50),
    name nvarchar(50),
    branch nvarchar(50),
    BranchCodeid nvarchar(50),
    src nvarchar(100),
    sex nvarchar(10),
    Marry nvarchar(10),
    Birthday nvarchar(50),
    Stature nvarchar(50),
    Avoirdupois nvarchar(50),
    cardtype nvarchar(50),
    cardid nvarchar(50),
    Speciality nvarchar(50),
    addtime nvarchar(50),
    workPhone nvarchar(50),
    movePhone nvarchar(50),
    HomePhone nvarchar(50),
    xiaolingtong nvarchar(50),
    Homeaddress nvarchar(100),
    Post nvarchar(50),
    url nvarchar(100),
    Email nvarchar(100),
    qq nvarchar(50),
    msn nvarchar(100),
    status int DEFAULT 1,
    ReviseFlag int DEFAULT 0,
    roleBound nvarchar(200) DEFAULT '',
    roleID int
)
GO
CREATE TABLE Branch (
    codeid nvarchar(50) PRIMARY KEY,
    Branch nvarchar(50),
    grade nvarchar(1),
    parentid nvarchar(50),
    Dutyid int
)
GO
CREATE TABLE power (
    id int IDENTITY(1,1) PRIMARY KEY,
    role nvarchar(50),
    scope nvarchar(50),
    noticeadd nvarchar(1), noticedel nvarchar(1), newsadd nvarchar(1), newsdel nvarchar(1),
    deptManage nvarchar(1), employee nvarchar(1), query nvarchar(1), attendence nvarchar(1),
    suggest nvarchar(1), car nvarchar(1), meetingroom nvarchar(1), manager nvarchar(1),
    login nvarchar(1), salary nvarchar(1), filemanage nvarchar(1), power nvarchar(1),
    BBS nvarchar(1), online nvarchar(1), moflow nvarchar(1), ofiBroAgr nvarchar(1),
    ofiBroTake nvarchar(1), ofiUseAgr nvarchar(1), ofiUseTake nvarchar(1), ofiUnrecAgr nvarchar(1),
    ofiUnrecTake nvarchar(1), noteReply nvarchar(1), noteCheck nvarchar(1),
    username nvarchar(50),
    operation nvarchar(1)
)
GO
CREATE TABLE para (
    sysTitle nvarchar(100) NOT NULL,
    version nvarchar(10) NOT NULL,
    newsRo int,
    ntsRo int,
    ofiBroAut int,
    ofiUseAut int,
    ofiUnrecAut int
)
GO
CREATE TABLE notice (
    id int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50),
    addtime datetime,
    title nvarchar(200),
    content ntext,
    att nvarchar(50)
)
GO
CREATE TABLE noticeRead (
    noticeID int,
    userName nvarchar(50),
    readCount int,
    lastReadTime datetime
)
GO
CREATE TABLE NewsType (
    NTID int IDENTITY(1,1) PRIMARY KEY,
    Type nvarchar(50)
)
GO
CREATE TABLE News (
    NewsID int IDENTITY(1,1) PRIMARY KEY,
    TypeId int,
    Title nvarchar(200),
    Content ntext,
    AllowRemark int,
    userid int,
    pubdate datetime DEFAULT getdate()
)
GO
CREATE TABLE NewsRemark (
    ID int IDENTITY(1,1) PRIMARY KEY,
    NewID int,
    userID nvarchar(50),
    content nvarchar(250),
    pubdate datetime
)
GO
CREATE TABLE Email (
    sid int IDENTITY(1,1) PRIMARY KEY,
    title nvarchar(200),
    type nvarchar(20),
    content ntext,
    sendname nvarchar(50),
    meetname nvarchar(50),
    pubdate datetime,
    status nvarchar(10),
    appurtenance nvarchar(50)
)
GO
CREATE TABLE SendMail (
    sid int IDENTITY(1,1) PRIMARY KEY,
    title nvarchar(200),
    type nvarchar(20),
    content ntext,
    sendname nvarchar(50),
    meetname nvarchar(500),
    pubdate datetime,
    appurtenance nvarchar(50)
)
GO
CREATE TABLE Draft (
    DraftId int IDENTITY(1,1) PRIMARY KEY,
    adddate datetime,
    title nvarchar(200),
    type nvarchar(20),
    content ntext,
    meetname nvarchar(500),
    appurtenance nvarchar(50),
    username nvarchar(50)
)
GO
CREATE TABLE Grouping (
    groupingid int IDENTITY(1,1) PRIMARY KEY,
    Type nvarchar(50),
    username nvarchar(50)
)
GO
-- A contact's id is its owner's UserInfo id, as in Calendar: CalendarManage/MyMessage lists
-- AddressList by id, while UserWork/InfoPub fills every other column and names the owner by UserName.
CREATE FUNCTION dbo.UserInfoID (@UserName nvarchar(50)) RETURNS int
AS BEGIN
    RETURN (SELECT id FROM UserInfo WHERE UserName = @UserName)
END
GO
CREATE TABLE AddressList (
    sid int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50), Sex nvarchar(10), Marry nvarchar(10), Birthday nvarchar(50),
    Consort nvarchar(50), Country nvarchar(50), Province nvarchar(50), City nvarchar(50),
    OrgName nvarchar(100), OrgAddress nvarchar(200), OrgPost nvarchar(50), OrgTel nvarchar(50),
    OrgFax nvarchar(50), Department nvarchar(50), Duty nvarchar(50), Url nvarchar(100),
    Email nvarchar(100), HomeAddress nvarchar(200), HomePost nvarchar(50), HomeTel nvarchar(50),
    Mobile nvarchar(50), QQ nvarchar(50), Msn nvarchar(100), Intro ntext,
    UserName nvarchar(50),
    AddTime datetime,
    Groupingid int,
    id AS dbo.UserInfoID(UserName)
)
GO
CREATE TABLE Notepaper (
    id int IDENTITY(1,1) PRIMARY KEY,
    Message ntext,
    AddTime datetime,
    UserName nvarchar(50),
    title nvarchar(200),
    WhichDay datetime,
    [file] nvarchar(50),
    reply ntext,
    whore nvarchar(50),
    retime datetime,
    noteCheck ntext,
    whoCheck nvarchar(50),
    checkTime datetime
)
GO
CREATE TABLE Calendar (
    CalendarID int IDENTITY(1,1) PRIMARY KEY,
    id int,
    Motif nvarchar(100),
    Content ntext,
    AddTime nvarchar(50)
)
GO
-- The calendar and contact pages know a user by a UserInfo id: the employees.
CREATE VIEW UserInfo AS SELECT Employeeid AS id, username AS UserName, password FROM Employee
GO
CREATE TABLE [Plan] (
    PlanId int IDENTITY(1,1) PRIMARY KEY,
    addtime datetime,
    content ntext,
    topic nvarchar(200),
    username nvarchar(50),
    progress nvarchar(20),
    progresscontent ntext
)
GO
CREATE TABLE report (
    id int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50),
    name nvarchar(50),
    branch nvarchar(50),
    reportName nvarchar(100),
    reportYear nvarchar(10),
    reportType nvarchar(20),
    reportCircle nvarchar(20),
    reportSum ntext,
    reportPlan ntext,
    reportNote ntext
)
GO
CREATE TABLE FlowDoc (
    FlowID int IDENTITY(1,1) PRIMARY KEY,
    TypeID int,
    username nvarchar(50),
    name nvarchar(50),
    branch nvarchar(50),
    Title nvarchar(200),
    IsUrgent nvarchar(1),
    PubDate datetime,
    timeMark nvarchar(1),
    startime datetime,
    endtime datetime,
    Content ntext,
    Attachment nvarchar(50),
    isend nvarchar(1),
    backReason ntext
)
GO
CREATE TABLE FlowStep (
    ID int IDENTITY(1,1) PRIMARY KEY,
    FlowID int,
    FlowTitle nvarchar(200),
    username nvarchar(50),
    name nvarchar(50),
    branch nvarchar(50),
    time datetime,
    result nvarchar(100),
    content ntext,
    status nvarchar(1),
    hqStepRelation nvarchar(100),
    hqType nvarchar(1)
)
GO
CREATE TABLE flowHq (
    hqID int IDENTITY(1,1) PRIMARY KEY,
    stepRelation nvarchar(100),
    userName nvarchar(50),
    branch nvarchar(50),
    hqTitle nvarchar(200),
    hqContent ntext,
    hqTime datetime
)
GO
CREATE TABLE FlowType (
    TypeID int IDENTITY(1,1) PRIMARY KEY,
    TypeName nvarchar(50),
    TypeDesc ntext,
    AddUser nvarchar(50),
    AddTime datetime
)
GO
CREATE TABLE car (
    id int IDENTITY(1,1) PRIMARY KEY,
    carname nvarchar(50),
    carcard nvarchar(50),
    cartype nvarchar(50)
)
GO
CREATE TABLE caruse (
    id int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50),
    whichcar int,
    type nvarchar(10),
    starttime datetime,
    endtime datetime,
    reason nvarchar(200),
    status nvarchar(1)
)
GO
CREATE TABLE meetingroom (
    id int IDENTITY(1,1) PRIMARY KEY,
    meetingroomname nvarchar(50),
    meetingroomNo nvarchar(50),
    meetingroomtype nvarchar(50)
)
GO
CREATE TABLE meetingroomuse (
    id int IDENTITY(1,1) PRIMARY KEY,
    username nvarchar(50),
    whichroom int,
    type nvarchar(10),
    starttime datetime,
    endtime datetime,
    reason nvarchar(200),
    status nvarchar(1)
)
GO
CREATE TABLE suggest (
    id int IDENTITY(1,1) PRIMARY KEY,
    branch nvarchar(50),
    name nvarchar(50),
    suggest ntext
)
GO
CREATE TABLE ofiCate (
    cateid int IDENTITY(1,1) PRIMARY KEY,
    groupid int,
    cateName nvarchar(50),
    status int
)
GO
CREATE TABLE ofiDetail (
    ofiid int IDENTITY(1,1) PRIMARY KEY,
    caterid int,
    ofiName nvarchar(50),
    ofiModel nvarchar(50),
    ofiPara nvarchar(50),
    ofiSerial nvarchar(50),
    ofiNote nvarchar(500),
    ofiStatus int,
    ofiStopTime datetime,
    ofiStopReason nvarchar(200),
    ofiStopUserName nvarchar(50)
)
GO
CREATE TABLE ofiUse (
    useid int IDENTITY(1,1) PRIMARY KEY,
    cateid int,
    applyUserName nvarchar(50),
    applyBranch nvarchar(50),
    applyNeed nvarchar(500),
    applyReason nvarchar(500),
    applyTime datetime,
    applyNow datetime,
    agrState int,
    agrUserName nvarchar(50),
    agrTime datetime,
    takeState nvarchar(2),
    takeUserName nvarchar(50),
    takeTime datetime,
    ofiid int,
    returnTime datetime,
    returnReason nvarchar(200)
)
GO
CREATE TABLE ofiBro (
    broid int IDENTITY(1,1) PRIMARY KEY,
    ofiBroID int,
    appUserName nvarchar(50),
    appTime datetime,
    appStartTime datetime,
    appEndTime datetime,
    appReason nvarchar(200),
    agrUserName nvarchar(50),
    agrTime datetime,
    agrState nvarchar(10),
    takeState nvarchar(20),
    takeUserName nvarchar(50),
    takeTime datetime,
    actualEndTime datetime,
    returnTime datetime
)
GO
CREATE TABLE Directory (
    DirID int PRIMARY KEY,
    Name nvarchar(100),
    powerType nvarchar(10)
)
GO
CREATE TABLE DiskPower (
    DirID int,
    PowerContent nvarchar(50)
)
GO
CREATE TABLE Checktime (
    chktimeid int IDENTITY(1,1) PRIMARY KEY,
    chkTimeName nvarchar(50),
    shangTime datetime,
    xiaTime datetime
)
GO
CREATE TABLE checkTimeRelation (
    username nvarchar(50),
    chktimeid int
)
GO
CREATE TABLE [Check] (
    OndutyId int IDENTITY(1,1) PRIMARY KEY,
    ondutytime datetime,
    offdutytime datetime,
    type nvarchar(10),
    checkdate nvarchar(50),
    username nvarchar(50),
    ondutystate nvarchar(20),
    offdutystate nvarchar(20),
    otherwhys nvarchar(200),
    ondutywhys nvarchar(200),
    offwhys nvarchar(200),
    shang int,
    xia int
)
GO
CREATE TABLE online (
    username nvarchar(50),
    loginTime datetime,
    updatetime datetime,
    ip nvarchar(50),
    macname nvarchar(50)
)
GO
CREATE TABLE LoginInfo (
    LoginID int IDENTITY(1,1) PRIMARY KEY,
    UserName nvarchar(50),
    LoginTime datetime,
    IP nvarchar(50),
    State nvarchar(50)
)
GO
CREATE TABLE WorkLog (
    WorkLogId int IDENTITY(1,1) PRIMARY KEY,
    UserName nvarchar(50),
    WorkTime datetime,
    WorkInfo nvarchar(500)
)
GO
CREATE TABLE bbsCatalog (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(50),
    depict nvarchar(200)
)
GO
CREATE TABLE bbsSection (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(50),
    clickCount int DEFAULT 0,
    topicCount int DEFAULT 0,
    depict nvarchar(200),
    cataId int
)
GO
CREATE TABLE bbsSecMaster (
    id int IDENTITY(1,1) PRIMARY KEY,
    userId int,
    secId int
)
GO
CREATE TABLE bbsTopic (
    id int IDENTITY(1,1) PRIMARY KEY,
    userId int,
    secId int,
    title nvarchar(200),
    content ntext,
    property int,
    sendTime datetime,
    clickCount int DEFAULT 0,
    replyCount int DEFAULT 0,
    lastReplyUId int,
    lastReplyTime datetime,
    ip nvarchar(50),
    flag int DEFAULT 0
)
GO
-- A board's topic and click counts follow its topics.
CREATE TRIGGER bbsTopicAdded ON bbsTopic AFTER INSERT AS
UPDATE bbsSection SET topicCount = topicCount + 1 WHERE id IN (SELECT secId FROM inserted)
GO
CREATE TRIGGER bbsTopicDeleted ON bbsTopic AFTER DELETE AS
UPDATE bbsSection SET topicCount = topicCount - 1 WHERE id IN (SELECT secId FROM deleted)
GO
CREATE TRIGGER bbsTopicClicked ON bbsTopic AFTER UPDATE AS
UPDATE bbsSection SET clickCount = clickCount + 1
WHERE id IN (SELECT inserted.secId FROM inserted JOIN deleted ON inserted.id = deleted.id WHERE inserted.clickCount > deleted.clickCount)
GO
CREATE TABLE bbsReply (
    id int IDENTITY(1,1) PRIMARY KEY,
    tpcId int,
    userId int,
    title nvarchar(200),
    content ntext,
    replyTime datetime
)
GO
CREATE TABLE bbsTAttachment (
    id int IDENTITY(1,1) PRIMARY KEY,
    tpcId int,
    fileUrl nvarchar(200)
)
GO
CREATE TABLE bbsRAttachment (
    id int IDENTITY(1,1) PRIMARY KEY,
    rpyId int,
    fileUrl nvarchar(200)
)
GO

-- Seed rows: only what no page can create.
INSERT INTO para (sysTitle, version, newsRo, ntsRo, ofiBroAut, ofiUseAut, ofiUnrecAut)
VALUES ('办公自动化系统', '4.1', 1, 1, 1, 1, 1)
GO
INSERT INTO ofiCate (groupid, cateName, status) VALUES (1, '借用设备', 1)
GO
INSERT INTO Branch (codeid, Branch, grade, parentid, Dutyid) VALUES ('01', '总经理办公室', '0', '', 1)
INSERT INTO Branch (codeid, Branch, grade, parentid, Dutyid) VALUES ('02', '行政部', '0', '', 2)
INSERT INTO Branch (codeid, Branch, grade, parentid, Dutyid) VALUES ('0201', '人事科', '1', '02', 3)
INSERT INTO Branch (codeid, Branch, grade, parentid, Dutyid) VALUES ('03', '技术部', '0', '', 4)
GO
INSERT INTO power (role, scope, noticeadd, noticedel, newsadd, newsdel, deptManage, employee, query,
    attendence, suggest, car, meetingroom, manager, login, salary, filemanage, power, BBS, online,
    moflow, ofiBroAgr, ofiBroTake, ofiUseAgr, ofiUseTake, ofiUnrecAgr, ofiUnrecTake, noteReply,
    noteCheck, username, operation)
VALUES ('超级管理员', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1',
    '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', '1', 'admin', '1')
GO
INSERT INTO Employee (username, password, name, branch, BranchCodeid, sex, Marry, cardtype, cardid,
    status, ReviseFlag, roleBound)
VALUES ('admin', 'admin', '管理员', '总经理办公室', '01', '男', '未婚', '身份证', '', 1, 1, '1;')
GO
INSERT INTO NewsType (Type) VALUES ('公司新闻')
INSERT INTO NewsType (Type) VALUES ('行业动态')
GO
INSERT INTO FlowType (TypeName, TypeDesc, AddUser, AddTime) VALUES ('请假申请', '员工请假的审批流程', 'admin', '2026-01-01 00:00:00')
INSERT INTO FlowType (TypeName, TypeDesc, AddUser, AddTime) VALUES ('费用报销', '费用报销的审批流程', 'admin', '2026-01-01 00:00:00')
GO
