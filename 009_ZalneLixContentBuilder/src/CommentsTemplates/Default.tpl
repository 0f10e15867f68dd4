<template>
  <maintemplate>&lt;div class="Normal"&gt;[DATA]&lt;/div&gt;</maintemplate>
  <commentTemplate>&lt;p&gt;&lt;b&gt;[CommentTitle]&lt;/b&gt; - [CommentAuthorName], [CommentDate]&lt;br /&gt;[CommentBody]&lt;/p&gt;</commentTemplate>
  <pageSize>10</pageSize>
  <pagingEnabled>True</pagingEnabled>
</template>
